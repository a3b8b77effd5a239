/*
 * Imports intraday bank-statement reports from JSON into a database through ADO, and writes a JSON
 * summary of the reports it created and rejected. One method reads each input file token by token.
 * It fills report, balance, entry, charge and interest objects by reflection and spools the SQL
 * for each object into a temporary file. When a report's closing brace is reached, one transaction
 * stores the header, maintains the account rows, replays the spooled SQL with the new report and
 * entry ids, and records the available balance. A failing report is rolled back and listed as
 * rejected, and reading goes on with the next report.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml.Schema;
using System.Diagnostics;
using System.Linq;

using ADODB;

using UMAPILib;

using Newtonsoft.Json;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// Reads the file or files named by STMTOUTFILE in p_hashParams and writes the summary to
        /// p_strReportFile. IDJOB names the temporary spool file. STMTFORMAT chooses between one
        /// file and numbered parts. STMTMODE, unboxed as an int, picks the import mode. The single
        /// command ado_Comm runs every statement, so each step removes the parameters it appended
        /// before the next step starts, and the per-report catch block clears them as well. A
        /// failure outside one report, such as opening the database or a missing single input file,
        /// ends the whole run with an exception.
        /// </summary>
        private void m_RunJsonToDatabaseIntraday(Hashtable p_hashParams, string p_strReportFile)
        {
            // The connection, command and recordset are shared by every report and every input
            // file. The finally block closes the connection on every exit path.
            Connection ado_Conn = null;
            Command ado_Comm = null;
            Recordset ado_Rs = null;
            // Counts of committed and rejected reports. Together they decide whether a comma goes
            // before the next report object in the summary. When both stay 0, they also decide
            // whether the root-level error code is raised.
            long lNbRptCreated = 0;
            long lNbRptRejected = 0;
            // Out target for the records-affected count that each ADO Execute call fills.
            object oRecords = Type.Missing;
            StreamWriter swReport = null;
            StreamWriter swSqlFile = null;
            // Header of the report being parsed. It is replaced by a new Report after each commit
            // or rejection, so no field carries into the next report.
            Report bankStmtRpt = new Report();
            // Amount, credit flag and date of the last balance whose type is CLAV. If the date
            // keeps its default value, no such balance was seen and no available balance is
            // written for the report.
            decimal availableBalance = 0;
            // true stands for credit: the amount is stored as is when true and negated when false,
            // so a debit of 250 is stored as -250.
            bool availableBalanceType = true;
            DateTime availableBalanceDate = new DateTime();
            // Receives root-level values such as ErrorCode, ErrorMessage and ErrorString. These
            // are filled only from tokens found outside report objects.
            Root root = new Root();
            // Details of the entry being parsed. They are kept until the entry's closing brace
            // writes them out with their children.
            List<EntryDetailsRpt> entryDetails = new List<EntryDetailsRpt>();
            // Charges and interest of each entry detail, keyed by the detail object's hash code.
            // This lets them be written right after that detail's SQL, and each key is removed
            // once written.
            Dictionary<Int32, List<EntryDetailsChargesRpt>> dicEntryDetailsCharges = new Dictionary<Int32, List<EntryDetailsChargesRpt>>();
            Dictionary<Int32, List<EntryDetailsInterestRpt>> dicEntryDetailsInterest = new Dictionary<Int32, List<EntryDetailsInterestRpt>>();
            // Working buffers. Entry-level charges and interest wait for the entry to close. The
            // detail-level lists collect rows for the detail being parsed and are copied into the
            // dictionaries when that detail closes.
            List<EntryChargesRpt> entryCharges = new List<EntryChargesRpt>();
            List<EntryInterestRpt> entryInterests = new List<EntryInterestRpt>();
            List<EntryDetailsChargesRpt> entryDetailsCharges = new List<EntryDetailsChargesRpt>();
            List<EntryDetailsInterestRpt> entryDetailsInterests = new List<EntryDetailsInterestRpt>();
            // Holds the value returned by BeginTrans, the ADO transaction nesting level. A
            // non-zero value means a transaction is open and must be rolled back on failure; it
            // goes back to 0 after each commit.
            int iStatus = 0;
            // Index of the next report object expected in the current file. A StartObject counts
            // as a report only when the reader's path equals Report[iTmp], so each file's first
            // report must sit at path Report[0].
            int iTmp = 0;
            // Becomes true once the current report's closing brace has been reached. The error
            // handler uses it to decide whether the rest of the report header still has to be
            // read.
            bool iTmp1 = false;

            // Spool file for one report's SQL, named after the job; for IDJOB 42 it is
            // 42_request.out in the temp folder. It is truncated for each report and deleted at
            // the end unless Debug is set.
            string reportSqlPath = Path.Combine(Path.GetTempPath(), p_hashParams["IDJOB"].ToString() + "_request.out");

            try
            {
                swReport = new StreamWriter(p_strReportFile);

                ado_Conn = new Connection();
                // Client-side cursors are chosen before the connection opens. The recordsets
                // returned by Execute are then read directly by field name, such as IDRPT, IDENTRY
                // and CNT.
                ado_Conn.CursorLocation = CursorLocationEnum.adUseClient;

                // On SQL Server the connection uses read-uncommitted isolation; other database
                // types keep the provider's default.
                if (DsnFiType == (int)SqlSgbdType.SQLServer)
                    ado_Conn.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;

                // DsnFi is the connection string and DsnFiType the database kind. The kind also
                // chooses how generated ids are read back and how the detail block is declared.
                ado_Conn.Open(DsnFi);
                ado_Comm = new Command();

                ado_Comm.ActiveConnection = ado_Conn;

                // The summary is a single JSON object: this opening, one object per created or
                // rejected report, then the closing bracket and the counters written after all
                // files are read.
                swReport.Write("{\"report_list\": [");

                JsonSerializer sz = new JsonSerializer();
                List<string> l = new List<string>();
                
                // CAMT052 input comes as numbered parts; every other format is one file read under
                // its own name. The comparison is ordinal and case-sensitive, so "camt052" takes
                // the single-file path.
                if(string.Compare(p_hashParams["STMTFORMAT"].ToString(), "CAMT052") == 0)
                {
                    bool bExit = true;
                    int i = 0;
                    while (bExit)
                    {
                        // Probes numbered parts in order. With STMTOUTFILE "out.json" it adds
                        // out.json.0, out.json.1 and so on, stopping at the first number with no
                        // file. Parts after a gap are therefore not read, and a missing .0 leaves
                        // the list empty.
                        if ((File.Exists(p_hashParams["STMTOUTFILE"].ToString() + "." + i.ToString())))
                            l.Add(p_hashParams["STMTOUTFILE"].ToString() + "." + i.ToString());
                        else
                            bExit = false;
                        i++;
                    }
                }
                else
                {
                    l.Add(p_hashParams["STMTOUTFILE"].ToString());
                }

                // Each file is parsed on its own. iTmp restarts at 0 because report indexes in
                // paths restart in every file, while the counters and the summary span all files.
                foreach (var a in l)
                {
                    iTmp = 0;
                    // FileMode.Open throws if the file is absent. That exception is outside the
                    // per-report try, so it reaches the outer catch and ends the run.
                    using (FileStream s = File.Open(a, FileMode.Open))
                    {
                        using (StreamReader sr = new StreamReader(s))
                        {
                            using (JsonTextReader reader = new JsonTextReader(sr))
                            {
                                // Root-level property name waiting for its value, handled by the
                                // same pattern as the report levels.
                                string propertyName = "";
                                while (reader.Read())
                                {
                                    // The StartObject of the expected report starts the report
                                    // parser. Every other token outside a report falls through to
                                    // the root-level handling in the else branch.
                                    if ((string.Compare(reader.Path,"Report[" + iTmp + "]") == 0) && reader.TokenType.ToString() == "StartObject")
                                    {
                                        // Each report has its own try. A parse or database failure
                                        // therefore rejects only that report, and reading resumes
                                        // from wherever the error handler leaves the reader.
                                        try
                                        {
                                            // Moves the expected index on so the next report's
                                            // StartObject at Report[iTmp] is recognised, then
                                            // resets the available-balance state left by the
                                            // previous report.
                                            iTmp++;
                                            availableBalance = 0;
                                            availableBalanceType = true;
                                            availableBalanceDate = new DateTime();
                                            iTmp1 = false;

                                            // Net movement of the report's entries, rebuilt from 0
                                            // for each report.
                                            decimal rptAmount = 0;

                                            // After a commit the writer has already been reopened
                                            // for the next report. For the first report, and after
                                            // a rejection, it is null and is created and truncated
                                            // here.
                                            if (swSqlFile == null)
                                                swSqlFile = new StreamWriter(reportSqlPath, false);
                                            string propertyRptName = "";
                                            // Report-level loop. It ends when the report's
                                            // EndObject has been handled and the next token closes
                                            // the Report array, or when the end of the Report
                                            // array is met.
                                            while (reader.Read())
                                            {
                                                // A further report start seen by this loop also
                                                // moves the expected index on, keeping iTmp in step
                                                // with the paths the reader reports.
                                                if ((string.Compare(reader.Path, "Report[" + iTmp + "]") == 0) && reader.TokenType.ToString() == "StartObject")
                                                    iTmp++;

                                                if ((string.Compare(reader.Path, "Report") == 0) && reader.TokenType.ToString() == "EndArray")
                                                {
                                                    break;
                                                }

                                                // The setter pattern used at every level. A
                                                // PropertyName token stores the name, and the
                                                // following token's value is converted to the
                                                // matching property's type and set by reflection.
                                                // The name is cleared only when a property matched,
                                                // so an unknown name stays set until the next
                                                // PropertyName replaces it. Entry, Charges and
                                                // Interest are left to their own loops here.
                                                if (!string.IsNullOrEmpty(propertyRptName) && propertyRptName != "Entry" && propertyRptName != "Charges" && propertyRptName != "Interest")
                                                {
                                                    PropertyInfo pi = bankStmtRpt.GetType().GetProperty(propertyRptName);
                                                    if (pi != null)
                                                    {
                                                        if (Debug)
                                                            Console.WriteLine("\t\tReport -> PropertyName :[" + propertyRptName + "] Value :[" + reader.Value + "]");
                                                        // The conversion uses the invariant culture, so a
                                                        // string such as "1234.56" is read with a dot as
                                                        // decimal separator whatever the machine's culture.
                                                        // A value that cannot be converted throws and
                                                        // rejects the report.
                                                        pi.SetValue(bankStmtRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                        propertyRptName = "";
                                                    }
                                                    else
                                                    {
                                                        if (Debug)
                                                            Console.WriteLine("\t\t" + propertyRptName + " does not exist for Report level.");
                                                    }
                                                }

                                                // The name is stored after the setter step, so the
                                                // setter sees it only on the following token, the
                                                // value.
                                                if (reader.TokenType.ToString() == "PropertyName")
                                                {
                                                    propertyRptName = reader.Value.ToString();
                                                }

                                                // Each object of the Balance array is filled into a
                                                // Balance, turned into SQL and written to the spool
                                                // at once, so balances need no buffering.
                                                if ((reader.TokenType.ToString() == "PropertyName") && ((string)reader.Value == "Balance"))
                                                {
                                                    Balance balance = new Balance();

                                                    string propertyBalanceName = "";
                                                    while (reader.Read())
                                                    {
                                                        // Same setter pattern, applied to the balance being
                                                        // filled.
                                                        if (!string.IsNullOrEmpty(propertyBalanceName))
                                                        {
                                                            PropertyInfo pi = balance.GetType().GetProperty(propertyBalanceName);
                                                            if (pi != null)
                                                            {
                                                                if (Debug)
                                                                    Console.WriteLine("\t\tBalance -> PropertyName :[" + propertyBalanceName + "] Value :[" + reader.Value + "]");
                                                                pi.SetValue(balance, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                propertyBalanceName = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug)
                                                                    Console.WriteLine("\t\t" + propertyBalanceName + " does not exist for Entry level.");
                                                            }
                                                        }

                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                        {
                                                            propertyBalanceName = reader.Value.ToString();
                                                        }

                                                        // A closing brace at this level ends one balance
                                                        // object.
                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            if (Debug)
                                                                Console.WriteLine("EndObject Balance");

                                                            // Only a balance of type CLAV, compared
                                                            // case-insensitively, feeds the available balance.
                                                            // When several CLAV balances occur, the last one
                                                            // wins.
                                                            if (!string.IsNullOrEmpty(balance.BalanceType) && (string.Compare(balance.BalanceType, "CLAV", true) == 0))
                                                            {
                                                                availableBalance = balance.BalanceAmount;
                                                                availableBalanceType = balance.BalanceCreditIndicator;
                                                                availableBalanceDate = balance.BalanceDatetime;
                                                            }

                                                            // Every balance, CLAV or not, gets its SQL written
                                                            // to the spool.
                                                            swSqlFile.Write(m_GetSqlForBalance(balance));

                                                            balance = null;
                                                            balance = new Balance();

                                                            // Each list loop reads one token past an object's
                                                            // closing brace. EndArray ends the list; any other
                                                            // token is the next object's start and is consumed
                                                            // here.
                                                            reader.Read();
                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Each entry is collected with its nested Interest,
                                                // Charges and EntryDetails lists. It is written to
                                                // the spool only at its closing brace, so its
                                                // children follow it in the file.
                                                if (reader.TokenType.ToString() == "PropertyName" && ((string)reader.Value == "Entry"))
                                                {
                                                    EntryRpt entryRpt = new EntryRpt();

                                                    string propertyEntryName = "";
                                                    // Clears details left from an earlier Entry array,
                                                    // including any left behind when a report was
                                                    // rejected.
                                                    entryDetails.Clear();
                                                    while (reader.Read())
                                                    {
                                                        // An empty Entry array ends the loop at once, without
                                                        // writing an entry.
                                                        if (reader.TokenType.ToString() == "EndArray" && reader.Path.EndsWith(".Entry"))
                                                        {
                                                            break;
                                                        }
                                                        // EntryDetails is kept out of the reflection setter
                                                        // because the detail array has its own loop below.
                                                        if (!string.IsNullOrEmpty(propertyEntryName) && propertyEntryName != "EntryDetails")
                                                        {
                                                            PropertyInfo pi = entryRpt.GetType().GetProperty(propertyEntryName);
                                                            if (pi != null)
                                                            {
                                                                if (Debug)
                                                                    Console.WriteLine("\t\tEntry -> PropertyName :[" + propertyEntryName + "] Value :[" + reader.Value + "]");
                                                                pi.SetValue(entryRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                propertyEntryName = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug)
                                                                    Console.WriteLine("\t\t" + propertyEntryName + " does not exist for Entry level.");
                                                            }
                                                        }

                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                        {
                                                            propertyEntryName = reader.Value.ToString();
                                                        }

                                                        // Entry-level Interest objects are buffered in
                                                        // entryInterests until the entry closes.
                                                        if (reader.TokenType.ToString() == "PropertyName" && ((string)reader.Value == "Interest"))
                                                        {
                                                            EntryInterestRpt entryInterestRpt = new EntryInterestRpt();

                                                            string propertyEntryInterestName = "";
                                                            while (reader.Read())
                                                            {
                                                                if (!string.IsNullOrEmpty(propertyEntryName))
                                                                {
                                                                    PropertyInfo pi = entryInterestRpt.GetType().GetProperty(propertyEntryInterestName);
                                                                    if (pi != null)
                                                                    {
                                                                        if (Debug)
                                                                            Console.WriteLine("\t\tInterest -> PropertyName :[" + propertyEntryInterestName + "] Value :[" + reader.Value + "]");
                                                                        pi.SetValue(entryInterestRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                        propertyEntryInterestName = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug)
                                                                            Console.WriteLine("\t\t" + propertyEntryInterestName + " does not exist for Interest level.");
                                                                    }
                                                                }

                                                                if (reader.TokenType.ToString() == "PropertyName")
                                                                {
                                                                    propertyEntryInterestName = reader.Value.ToString();
                                                                }

                                                                if (reader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    if (Debug)
                                                                        Console.WriteLine("EndObject Interest");

                                                                    // The filled object is buffered and a new one
                                                                    // started for the next array element.
                                                                    entryInterests.Add(entryInterestRpt);
                                                                    entryInterestRpt = null;
                                                                    entryInterestRpt = new EntryInterestRpt();

                                                                    reader.Read();
                                                                    if (reader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Entry-level Charges objects are buffered in
                                                        // entryCharges until the entry closes.
                                                        if (reader.TokenType.ToString() == "PropertyName" && ((string)reader.Value == "Charges"))
                                                        {
                                                            EntryChargesRpt entryChargesRpt = new EntryChargesRpt();

                                                            string propertyEntryChargesName = "";
                                                            while (reader.Read())
                                                            {
                                                                if (!string.IsNullOrEmpty(propertyEntryName))
                                                                {
                                                                    PropertyInfo pi = entryChargesRpt.GetType().GetProperty(propertyEntryChargesName);
                                                                    if (pi != null)
                                                                    {
                                                                        if (Debug)
                                                                            Console.WriteLine("\t\tCharges -> PropertyName :[" + propertyEntryChargesName + "] Value :[" + reader.Value + "]");
                                                                        pi.SetValue(entryChargesRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                        propertyEntryChargesName = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug)
                                                                            Console.WriteLine("\t\t" + propertyEntryChargesName + " does not exist for Charges level.");
                                                                    }
                                                                }

                                                                if (reader.TokenType.ToString() == "PropertyName")
                                                                {
                                                                    propertyEntryChargesName = reader.Value.ToString();
                                                                }

                                                                if (reader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    if (Debug)
                                                                        Console.WriteLine("EndObject Charges");

                                                                    entryCharges.Add(entryChargesRpt);
                                                                    entryChargesRpt = null;
                                                                    entryChargesRpt = new EntryChargesRpt();

                                                                    reader.Read();
                                                                    if (reader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // EntryDetails
                                                        if (reader.TokenType.ToString() == "PropertyName" && ((string)reader.Value == "EntryDetails"))
                                                        {
                                                            // Each EntryDetails object is filled in turn, and
                                                            // its own Interest and Charges arrays are collected
                                                            // into the detail-level buffers.
                                                            EntryDetailsRpt entryDetailRpt = new EntryDetailsRpt();

                                                            string propertyEntryDetailsRptName = "";
                                                            while (reader.Read())
                                                            {
                                                                if (!string.IsNullOrEmpty(propertyEntryName))
                                                                {
                                                                    PropertyInfo pi = entryDetailRpt.GetType().GetProperty(propertyEntryDetailsRptName);
                                                                    if (pi != null)
                                                                    {
                                                                        if (Debug)
                                                                            Console.WriteLine("\t\tEntryDetails -> PropertyName :[" + propertyEntryDetailsRptName + "] Value :[" + reader.Value + "]");
                                                                        pi.SetValue(entryDetailRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                        propertyEntryDetailsRptName = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug)
                                                                            Console.WriteLine("\t\t" + propertyEntryDetailsRptName + " does not exist for EntryDetails level.");
                                                                    }
                                                                }

                                                                if (reader.TokenType.ToString() == "PropertyName")
                                                                {
                                                                    propertyEntryDetailsRptName = reader.Value.ToString();
                                                                }

                                                                // Interest inside a detail goes to
                                                                // entryDetailsInterests, a buffer kept apart from
                                                                // entry-level interest.
                                                                if (reader.TokenType.ToString() == "PropertyName" && ((string)reader.Value == "Interest"))
                                                                {
                                                                    EntryDetailsInterestRpt entryDetailInterestRpt = new EntryDetailsInterestRpt();

                                                                    string propertyEntryDetailInterestName = "";
                                                                    while (reader.Read())
                                                                    {
                                                                        if (!string.IsNullOrEmpty(propertyEntryName))
                                                                        {
                                                                            PropertyInfo pi = entryDetailInterestRpt.GetType().GetProperty(propertyEntryDetailInterestName);
                                                                            if (pi != null)
                                                                            {
                                                                                if (Debug)
                                                                                    Console.WriteLine("\t\tEntryDetails\\Interest -> PropertyName :[" + propertyEntryDetailInterestName + "] Value :[" + reader.Value + "]");
                                                                                pi.SetValue(entryDetailInterestRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                                propertyEntryDetailInterestName = "";
                                                                            }
                                                                            else
                                                                            {
                                                                                if (Debug)
                                                                                    Console.WriteLine("\t\t" + propertyEntryDetailInterestName + " does not exist for EntryDetails\\Interest level.");
                                                                            }
                                                                        }

                                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                                        {
                                                                            propertyEntryDetailInterestName = reader.Value.ToString();
                                                                        }

                                                                        if (reader.TokenType.ToString() == "EndObject")
                                                                        {
                                                                            if (Debug)
                                                                                Console.WriteLine("EndObject EntryDetails\\Interest");

                                                                            entryDetailsInterests.Add(entryDetailInterestRpt);
                                                                            entryDetailInterestRpt = null;
                                                                            entryDetailInterestRpt = new EntryDetailsInterestRpt();

                                                                            reader.Read();
                                                                            if (reader.TokenType.ToString() == "EndArray")
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // Charges inside a detail go to entryDetailsCharges,
                                                                // kept apart from entry-level charges.
                                                                if (reader.TokenType.ToString() == "PropertyName" && ((string)reader.Value == "Charges"))
                                                                {
                                                                    EntryDetailsChargesRpt entryDetailChargesRpt = new EntryDetailsChargesRpt();

                                                                    string propertyEntryDetailChargesName = "";
                                                                    while (reader.Read())
                                                                    {
                                                                        if (!string.IsNullOrEmpty(propertyEntryName))
                                                                        {
                                                                            PropertyInfo pi = entryDetailChargesRpt.GetType().GetProperty(propertyEntryDetailChargesName);
                                                                            if (pi != null)
                                                                            {
                                                                                if (Debug)
                                                                                    Console.WriteLine("\t\tCharges -> PropertyName :[" + propertyEntryDetailChargesName + "] Value :[" + reader.Value + "]");
                                                                                pi.SetValue(entryDetailChargesRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                                                propertyEntryDetailChargesName = "";
                                                                            }
                                                                            else
                                                                            {
                                                                                if (Debug)
                                                                                    Console.WriteLine("\t\t" + propertyEntryDetailChargesName + " does not exist for Charges level.");
                                                                            }
                                                                        }

                                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                                        {
                                                                            propertyEntryDetailChargesName = reader.Value.ToString();
                                                                        }

                                                                        if (reader.TokenType.ToString() == "EndObject")
                                                                        {
                                                                            if (Debug)
                                                                                Console.WriteLine("EndObject Charges");

                                                                            entryDetailsCharges.Add(entryDetailChargesRpt);
                                                                            entryDetailChargesRpt = null;
                                                                            entryDetailChargesRpt = new EntryDetailsChargesRpt();

                                                                            reader.Read();
                                                                            if (reader.TokenType.ToString() == "EndArray")
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // Closing a detail keeps it for the entry and copies
                                                                // its charges and interest into the dictionaries
                                                                // under its hash code. The copy must come before the
                                                                // clear because the same buffer lists are reused for
                                                                // the next detail. Every closed detail gets a key in
                                                                // both dictionaries, even when its lists are empty.
                                                                if (reader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    if (Debug)
                                                                        Console.WriteLine("EndObject EntryDetails");
                                                                    entryDetails.Add(entryDetailRpt);
                                                                    dicEntryDetailsCharges.Add(entryDetailRpt.GetHashCode(), new List<EntryDetailsChargesRpt>(entryDetailsCharges));
                                                                    entryDetailsCharges.Clear();
                                                                    dicEntryDetailsInterest.Add(entryDetailRpt.GetHashCode(), new List<EntryDetailsInterestRpt>(entryDetailsInterests));
                                                                    entryDetailsInterests.Clear();
                                                                    entryDetailRpt = null;
                                                                    entryDetailRpt = new EntryDetailsRpt();

                                                                    reader.Read();
                                                                    if (reader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }


                                                        // Closing an entry counts it in ReportNbrEntry, adds
                                                        // it to the net amount, and writes it to the spool
                                                        // with all its children.
                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            bankStmtRpt.ReportNbrEntry += 1;

                                                            if (Debug)
                                                                Console.WriteLine("EndObject Entry");

                                                            // Credits add and debits subtract: a credit of 100
                                                            // and a debit of 40 leave 60.
                                                            rptAmount += entryRpt.Amount * (entryRpt.CreditIndicator ? 1 : -1);

                                                            // Spool order matters for the replay. The entry line
                                                            // comes first, then each detail followed by its
                                                            // charges and interest, then the entry's own charges
                                                            // and interest, so every child line follows the
                                                            // entry whose id it must receive.
                                                            swSqlFile.Write(m_GetSqlForEntry(entryRpt));
                                                            foreach (var d in entryDetails)
                                                            {
                                                                swSqlFile.Write(m_GetSqlForEntryDetails(d));
                                                                // Finds the detail's charges and interest by the
                                                                // same hash code used when the detail closed, then
                                                                // removes the key so the dictionaries hold only
                                                                // details not yet written.
                                                                if (dicEntryDetailsCharges.Count > 0)
                                                                {
                                                                    foreach (var d1 in dicEntryDetailsCharges[d.GetHashCode()])
                                                                    {
                                                                        swSqlFile.Write(m_GetSqlForEntryDetailsCharges(d1));
                                                                    }
                                                                    dicEntryDetailsCharges[d.GetHashCode()].Clear();
                                                                    dicEntryDetailsCharges.Remove(d.GetHashCode());
                                                                }
                                                                if (dicEntryDetailsInterest.Count > 0)
                                                                {
                                                                    foreach (var d1 in dicEntryDetailsInterest[d.GetHashCode()])
                                                                    {
                                                                        swSqlFile.Write(m_GetSqlForEntryDetailsInterest(d1));
                                                                    }
                                                                    dicEntryDetailsInterest[d.GetHashCode()].Clear();
                                                                    dicEntryDetailsInterest.Remove(d.GetHashCode());
                                                                }
                                                            }
                                                            // The entry's buffers are emptied after writing so
                                                            // nothing leaks into the next entry.
                                                            entryDetails.Clear();

                                                            foreach (var d in entryCharges)
                                                            {
                                                                swSqlFile.Write(m_GetSqlForEntryCharges(d));
                                                            }
                                                            entryCharges.Clear();

                                                            foreach (var d in entryInterests)
                                                            {
                                                                swSqlFile.Write(m_GetSqlForEntryInterest(d));
                                                            }
                                                            entryInterests.Clear();

                                                            // A new entry object is ready for the next element
                                                            // of the Entry array.
                                                            entryRpt = null;
                                                            entryRpt = new EntryRpt();

                                                            reader.Read();

                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }


                                                // Nested objects close inside their own loops, so an
                                                // EndObject reaching this level ends the report and
                                                // starts the database phase.
                                                if (reader.TokenType.ToString() == "EndObject")
                                                {
                                                    iTmp1 = true;
                                                    int iIdRpt = 0;

                                                    if (Debug)
                                                        Console.WriteLine("EndObject Report");

                                                    // The spool must be closed before it is read back
                                                    // below.
                                                    if (swSqlFile != null)
                                                    {
                                                        swSqlFile.Close();
                                                        swSqlFile.Dispose();
                                                        swSqlFile = null;
                                                    }

                                                    // A blank currency defaults to EUR before any
                                                    // database use, so the header and the account rows
                                                    // all see the same currency.
                                                    if (string.IsNullOrWhiteSpace(bankStmtRpt.AccountCurrency))
                                                        bankStmtRpt.AccountCurrency = "EUR";

                                                    // Every write for this report runs in this
                                                    // transaction. A failure anywhere up to the commit
                                                    // is rolled back by the catch block and turns the
                                                    // report into a rejection.
                                                    iStatus = ado_Conn.BeginTrans();
                                                    // STMTMODE selects replace, append or abort
                                                    // handling. Only the append call receives iIdRpt by
                                                    // reference and can set the report id. For any other
                                                    // STMTMODE value, none of the three is called.
                                                    if ((int)p_hashParams["STMTMODE"] == (int)ImportMode.IMPORTMODE_REPLACE)
                                                    {
                                                        m_ReplaceRpt(ref ado_Comm, bankStmtRpt);
                                                    }
                                                    else if ((int)p_hashParams["STMTMODE"] == (int)ImportMode.IMPORTMODE_APPEND)
                                                    {
                                                        m_AddRpt(ref ado_Comm, bankStmtRpt, ref iIdRpt);
                                                    }
                                                    else if ((int)p_hashParams["STMTMODE"] == (int)ImportMode.IMPORTMODE_ABORT)
                                                    {
                                                        m_ErrorRpt(ref ado_Comm, bankStmtRpt);
                                                    }

                                                    string VPNAME = bankStmtRpt.ReportAccountOwner;
                                                    string BIC = bankStmtRpt.ReportBICAccount;

                                                    // The account owner name and BIC go in by reference
                                                    // and may be replaced by the referential step; the
                                                    // account id and currency are passed as inputs.
                                                    m_ManageReferential(ref VPNAME, ref BIC, bankStmtRpt.ReportLocalAccountId, bankStmtRpt.AccountCurrency, ref ado_Comm);

                                                    // An 8-character BIC gets the XXX branch code, so
                                                    // "ABCDEFGH" becomes "ABCDEFGHXXX". A BIC longer
                                                    // than 8 characters is kept as is.
                                                    BIC = BIC.Length > 8 ? BIC : BIC + "XXX";

                                                    bankStmtRpt.ReportAccountOwner = VPNAME;
                                                    bankStmtRpt.ReportBICAccount = BIC;

                                                    // A BIC that is not 11 characters after padding
                                                    // rejects the report through the catch block, which
                                                    // rolls back. This covers a 9- or 10-character BIC,
                                                    // and a 6-character one padded to 9.
                                                    if(!(bankStmtRpt.ReportBICAccount.Length == 11))
                                                        throw new Exception("BIC Account inccorect");


                                                    // If no id has been set yet, the header row is
                                                    // inserted and its IDRPT read back. SQL Server
                                                    // returns it in a recordset; other databases return
                                                    // it through an appended numeric output parameter.
                                                    if(iIdRpt == 0)
                                                    {
                                                        if (DsnFiType == (int)SqlSgbdType.SQLServer)
                                                        {
                                                            ado_Comm.CommandText = m_GetSqlForRpt(bankStmtRpt, ref ado_Comm);
                                                            ado_Rs = ado_Comm.Execute(out oRecords);
                                                            // The unboxing cast expects the returned field to
                                                            // hold an Int32 value.
                                                            iIdRpt = (int)ado_Rs["IDRPT"];
                                                        }
                                                        else
                                                        {
                                                            ado_Comm.CommandText = m_GetSqlForRpt(bankStmtRpt, ref ado_Comm);
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("IDRPT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamOutput, 0));
                                                            ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                            iIdRpt = (int)ado_Comm.Parameters["IDRPT"].Value;
                                                        }
                                                        // Parameters are deleted from the last index down so
                                                        // the indexes still to delete stay valid. This also
                                                        // removes the output parameter.
                                                        for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                            ado_Comm.Parameters.Delete(i);
                                                    }

                                                    bool bAddCpte = false;
                                                    string DEVISE = "";
                                                    string DEVISE1 = "";
                                                    string CODEAGENCE = "";
                                                    // The upper-cased currency is used for every
                                                    // currency comparison and insert below. Comparisons
                                                    // with the stored DEVISE are ordinal.
                                                    string sDEV = bankStmtRpt.AccountCurrency.ToUpper();
                                                    // Looks up the account's main currency, owner name
                                                    // and branch code. No row means the account is
                                                    // created below.
                                                    ado_Comm.CommandText = "SELECT DEVISE,VPNAME,CODEAGENCE FROM DTSPAYCPTE WHERE COMPTE = ?";
                                                    ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                    ado_Rs = ado_Comm.Execute(out oRecords);
                                                    ado_Comm.Parameters.Delete("COMPTE");

                                                    if (!ado_Rs.EOF)
                                                    {
                                                        DEVISE = (string)ado_Rs["DEVISE"];
                                                        DEVISE1 = (string)ado_Rs["VPNAME"];
                                                        CODEAGENCE = (string)ado_Rs["CODEAGENCE"];
                                                    }
                                                    else
                                                        bAddCpte = true;
                                                    ado_Rs.Close();
                                                    ado_Rs = null;

                                                    // A new account is inserted with the statement
                                                    // currency as its main currency and the account id
                                                    // also as its name. The BIC becomes its branch code,
                                                    // it gets fixed flag values, and it is attributed to
                                                    // the '$SYSTEM$' user.
                                                    if (bAddCpte)
                                                    {
                                                        ado_Comm.CommandText = "INSERT INTO DTSPAYCPTE(COMPTE, NOM_COMPTE, CODEAGENCE, DEVISE, VPNAME, COMPTE_ACTIF, NON_CONTROLE, CPTEFILEECLATE, CPTECOPYBD, AS_TRANSITION_CPTE, ACTIONUSER) VALUES(?,?,?,?,?,1,0,0,0,0,'$SYSTEM$')";
                                                        ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                        ado_Comm.Parameters.Append(ado_Comm.CreateParameter("NOM_COMPTE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, bankStmtRpt.ReportLocalAccountId));
                                                        ado_Comm.Parameters.Append(ado_Comm.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, BIC));
                                                        ado_Comm.Parameters.Append(ado_Comm.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sDEV));
                                                        ado_Comm.Parameters.Append(ado_Comm.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, VPNAME));
                                                        ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                        for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                            ado_Comm.Parameters.Delete(i);
                                                    }
                                                    else
                                                    {
                                                        // Stored values are compared without trailing
                                                        // blanks, so fixed-width padding alone does not
                                                        // trigger an update. A different owner name or BIC
                                                        // rewrites both columns.
                                                        if (string.Compare(DEVISE1.TrimEnd(), VPNAME) != 0 || string.Compare(CODEAGENCE.TrimEnd(), BIC) != 0)
                                                        {
                                                            ado_Comm.CommandText = "UPDATE DTSPAYCPTE SET VPNAME = ?, CODEAGENCE = ? WHERE COMPTE = ?";
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, VPNAME));
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, BIC));
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                            ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);

                                                            for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                                ado_Comm.Parameters.Delete(i);
                                                        }

                                                        // A statement in a currency other than the account's
                                                        // main one needs a row in DTSPAYCPTE_CURRENCY. The
                                                        // row is inserted only when the count for that
                                                        // account and currency is 0, so repeated imports add
                                                        // no second row.
                                                        if (string.Compare(DEVISE, sDEV) != 0)
                                                        {
                                                            bAddCpte = false;
                                                            ado_Comm.CommandText = "SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE COMPTE = ? AND DEVISE = ?";
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sDEV));
                                                            ado_Rs = ado_Comm.Execute(out oRecords);
                                                            ado_Comm.Parameters.Delete("COMPTE");
                                                            ado_Comm.Parameters.Delete("DEVISE");
                                                            if ((int)ado_Rs["CNT"] == 0)
                                                                bAddCpte = true;
                                                            ado_Rs.Close();
                                                            ado_Rs = null;

                                                            if (bAddCpte)
                                                            {
                                                                ado_Comm.CommandText = "INSERT INTO DTSPAYCPTE_CURRENCY(COMPTE, DEVISE) VALUES (?,?)";
                                                                ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                                ado_Comm.Parameters.Append(ado_Comm.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sDEV));
                                                                ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                                    ado_Comm.Parameters.Delete(i);
                                                            }
                                                        }
                                                    }

                                                    // Replays the spooled statements inside the open
                                                    // transaction. $$IDRPT$$ becomes the report id and
                                                    // $$IDENTRY$$ the id of the last entry inserted.
                                                    // Balance and entry lines run one at a time; every
                                                    // other line is buffered so it can run as part of a
                                                    // block.
                                                    using (StreamReader oFiRdr = new StreamReader(reportSqlPath))
                                                    {
                                                        // Until the first entry line runs, $$IDENTRY$$ is
                                                        // replaced by 0.
                                                        int iIdEntry = 0;

                                                        // Buffers for detail lines, charge lines and
                                                        // interest lines. They are always flushed in that
                                                        // order, the detail block first.
                                                        System.Text.StringBuilder xSql = new System.Text.StringBuilder(2048);
                                                        System.Text.StringBuilder xSqlChrgs = new System.Text.StringBuilder(2048);
                                                        System.Text.StringBuilder xSqlInt = new System.Text.StringBuilder(2048);

                                                        while (!oFiRdr.EndOfStream)
                                                        {
                                                            // Each spooled statement must sit on one line.
                                                            // Balance and entry inserts are recognised by their
                                                            // table name at the very start of the line.
                                                            string strTmp = oFiRdr.ReadLine();
                                                            // A balance line runs at once. The buffers are
                                                            // flushed afterwards, so rows queued under the
                                                            // preceding entry are stored before the replay goes
                                                            // on.
                                                            if (strTmp.StartsWith("INSERT INTO DTSACCTRPT_BALANCE "))
                                                            {
                                                                ado_Comm.CommandText = strTmp.Replace("$$IDRPT$$", iIdRpt.ToString());
                                                                ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                if (xSql.Length > 0)
                                                                {
                                                                    // The detail block gets a declaration ahead of
                                                                    // BEGIN: a table variable on SQL Server, a
                                                                    // NUMBER(16) variable otherwise. Each buffered
                                                                    // statement already carries its own trailing
                                                                    // semicolon.
                                                                    ado_Comm.CommandText = (DsnFiType == (int)SqlSgbdType.SQLServer ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : "DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n")
                                                                                         + "BEGIN\r\n"
                                                                                         + xSql.ToString() + "\r\nEND;";
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    xSql.Clear();
                                                                }

                                                                if (xSqlChrgs.Length > 0)
                                                                {
                                                                    ado_Comm.CommandText = "BEGIN\r\n"
                                                                                         + xSqlChrgs.ToString() + "\r\nEND;";
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    xSqlChrgs.Clear();
                                                                }

                                                                if (xSqlInt.Length > 0)
                                                                {
                                                                    ado_Comm.CommandText = "BEGIN\r\n"
                                                                                         + xSqlInt.ToString() + "\r\nEND;";
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    xSqlInt.Clear();
                                                                }
                                                            }

                                                            else if (strTmp.StartsWith("INSERT INTO DTSACCTRPT_ENTRY "))
                                                            {
                                                                // A new entry line first flushes the blocks queued
                                                                // under the previous entry, so that entry's children
                                                                // are stored before the next entry is inserted. For
                                                                // spool lines Balance, Entry A, Detail, Charge,
                                                                // Entry B: the balance runs; A runs and sets
                                                                // iIdEntry; the detail and the charge are buffered
                                                                // with A's id; B's line then flushes the detail
                                                                // block and the charge block before B itself is
                                                                // inserted.
                                                                if (xSql.Length > 0)
                                                                {
                                                                    ado_Comm.CommandText = (DsnFiType == (int)SqlSgbdType.SQLServer ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : "DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n")
                                                                                         + "BEGIN\r\n"
                                                                                         + xSql.ToString() + "\r\nEND;";
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    xSql.Clear();
                                                                }

                                                                if (xSqlChrgs.Length > 0)
                                                                {
                                                                    ado_Comm.CommandText = "BEGIN\r\n"
                                                                                         + xSqlChrgs.ToString() + "\r\nEND;";
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    xSqlChrgs.Clear();
                                                                }

                                                                if (xSqlInt.Length > 0)
                                                                {
                                                                    ado_Comm.CommandText = "BEGIN\r\n"
                                                                                         + xSqlInt.ToString() + "\r\nEND;";
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    xSqlInt.Clear();
                                                                }

                                                                // The entry id is read back the same way as the
                                                                // report id: from the IDENTRY recordset field on SQL
                                                                // Server, or from a numeric output parameter
                                                                // elsewhere.
                                                                if (DsnFiType == (int)SqlSgbdType.SQLServer)
                                                                {
                                                                    ado_Comm.CommandText = strTmp.Replace("$$IDRPT$$", iIdRpt.ToString());
                                                                    ado_Rs = ado_Comm.Execute(out oRecords);
                                                                    iIdEntry = (int)ado_Rs["IDENTRY"];
                                                                }
                                                                else
                                                                {
                                                                    ado_Comm.CommandText = strTmp.Replace("$$IDRPT$$", iIdRpt.ToString());
                                                                    ado_Comm.Parameters.Append(ado_Comm.CreateParameter("IDENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamOutput, 0));
                                                                    ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                    iIdEntry = (int)ado_Comm.Parameters["IDENTRY"].Value;
                                                                }
                                                                for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                                    ado_Comm.Parameters.Delete(i);
                                                            }
                                                            else
                                                            {
                                                                // Child lines are sorted by table name: charges
                                                                // first, then interest. Everything else, including
                                                                // detail lines, goes to the detail block.
                                                                if (strTmp.Contains("DTSACCTRPT_E_CHRGS"))
                                                                {
                                                                    xSqlChrgs.Append(strTmp.Replace("$$IDENTRY$$", iIdEntry.ToString()));
                                                                    xSqlChrgs.Append(";");
                                                                }
                                                                else if (strTmp.Contains("DTSACCTRPT_E_INTEREST"))
                                                                {
                                                                    xSqlInt.Append(strTmp.Replace("$$IDENTRY$$", iIdEntry.ToString()));
                                                                    xSqlInt.Append(";");
                                                                }
                                                                else
                                                                {
                                                                    xSql.Append(strTmp.Replace("$$IDENTRY$$", iIdEntry.ToString()));
                                                                    xSql.Append(";");
                                                                }
                                                                // The last spool line flushes whatever is left.
                                                                // Because the buffers are also flushed at each
                                                                // balance and entry line, all three are empty when
                                                                // the replay ends.
                                                                if (oFiRdr.EndOfStream)
                                                                {
                                                                    if (xSql.Length > 0)
                                                                    {
                                                                        ado_Comm.CommandText = (DsnFiType == (int)SqlSgbdType.SQLServer ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : "DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n")
                                                                                + "BEGIN\r\n"
                                                                                + xSql.ToString() + "\r\nEND;";
                                                                        ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                        xSql.Clear();
                                                                    }

                                                                    if (xSqlChrgs.Length > 0)
                                                                    {
                                                                        ado_Comm.CommandText = "BEGIN\r\n"
                                                                                             + xSqlChrgs.ToString() + "\r\nEND;";
                                                                        ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                        xSqlChrgs.Clear();
                                                                    }

                                                                    if (xSqlInt.Length > 0)
                                                                    {
                                                                        ado_Comm.CommandText = "BEGIN\r\n"
                                                                                             + xSqlInt.ToString() + "\r\nEND;";
                                                                        ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                                                                        xSqlInt.Clear();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }


                                                    // The available balance goes to the currency row
                                                    // when the account has a stored main currency that
                                                    // differs from the statement's. Otherwise it goes to
                                                    // the account row; this includes a just-created
                                                    // account, whose DEVISE stays empty here.
                                                    if (!string.IsNullOrEmpty(DEVISE) && string.Compare(DEVISE, sDEV) != 0)
                                                    {
                                                        // The balance is written only when a CLAV balance
                                                        // supplied a date, and only into a currency row
                                                        // whose DATE_SVALEUR is still NULL, so an existing
                                                        // value date is left untouched.
                                                        if (availableBalanceDate != new DateTime())
                                                        {
                                                            ado_Comm.CommandText = "UPDATE DTSPAYCPTE_CURRENCY SET SOLDE_VALEUR = ?, DATE_SVALEUR = ? WHERE COMPTE = ? AND DEVISE = ? AND DATE_SVALEUR IS NULL";
                                                            // The amount is signed with the credit flag, so a
                                                            // debit CLAV of 1500.25 is stored as -1500.25. Index
                                                            // 0 is this parameter because the collection was
                                                            // emptied beforehand; precision 19 and scale 5 set
                                                            // the numeric sent.
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("SOLDE_VALEUR", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, availableBalance * (availableBalanceType ? 1 : -1)));
                                                            ado_Comm.Parameters[0].NumericScale = 5;
                                                            ado_Comm.Parameters[0].Precision = 19;
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("DATE_SVALEUR", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, availableBalanceDate));
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sDEV));
                                                            ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);

                                                            for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                                ado_Comm.Parameters.Delete(i);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The same rule applies to the account row: it needs
                                                        // a CLAV date and a DATE_SVALEUR that is still NULL.
                                                        if (availableBalanceDate != new DateTime())
                                                        {
                                                            ado_Comm.CommandText = "UPDATE DTSPAYCPTE SET SOLDE_VALEUR = ?, DATE_SVALEUR = ? WHERE COMPTE = ? AND DATE_SVALEUR IS NULL";
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("SOLDE_VALEUR", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, availableBalance * (availableBalanceType ? 1 : -1)));
                                                            ado_Comm.Parameters[0].NumericScale = 5;
                                                            ado_Comm.Parameters[0].Precision = 19;
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("DATE_SOLDE_FINAL", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, availableBalanceDate));
                                                            ado_Comm.Parameters.Append(ado_Comm.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, bankStmtRpt.ReportLocalAccountId));
                                                            ado_Comm.Execute(out oRecords, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);

                                                            for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                                ado_Comm.Parameters.Delete(i);
                                                        }
                                                    }

                                                    // After the commit, iStatus goes back to 0 so a
                                                    // later failure in this report no longer triggers a
                                                    // rollback.
                                                    ado_Conn.CommitTrans();
                                                    iStatus = 0;

                                                    // A comma goes only between report objects. None is
                                                    // written before the first one, whether that report
                                                    // was created or rejected.
                                                    if (lNbRptCreated > 0 || lNbRptRejected > 0)
                                                        swReport.Write(",");

                                                    ++lNbRptCreated;
                                                    // Writes the committed report's object without error
                                                    // text.
                                                    m_GenRpt(swReport, bankStmtRpt, null);

                                                    // Reads one token past the report. The end of the
                                                    // Report array stops the report loop; any other
                                                    // token is the next report's start.
                                                    reader.Read();

                                                    if (string.Compare(reader.Path, "Report") == 0 && reader.TokenType.ToString() == "EndArray")
                                                    {
                                                        break;
                                                    }
                                                    // The token read is the next report's start, so
                                                    // iTmp moves on with it.
                                                    iTmp++;

                                                    // Prepares for the next report: a truncated spool, a
                                                    // new header object, a reset net amount and cleared
                                                    // balance state.
                                                    swSqlFile = new StreamWriter(reportSqlPath, false);
                                                    bankStmtRpt = null;
                                                    rptAmount = 0;
                                                    bankStmtRpt = new Report();
                                                    availableBalance = 0;
                                                    availableBalanceType = true;
                                                    availableBalanceDate = new DateTime();
                                                    iTmp1 = false;
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // The path is captured before recovery moves the
                                            // reader, so the rejection names where the failure
                                            // happened. For a database failure this is the
                                            // position at the report's end.
                                            string sPath = reader.Path == null ? "" : reader.Path;

                                            // Skips nested objects and arrays until the reader is
                                            // back at depth 3 or less. Depth 3 is the level of a
                                            // report's own properties when reports sit in a
                                            // root-level Report array.
                                            while (reader.Depth > 3)
                                            {
                                                reader.Skip();
                                                reader.Read();
                                            }

                                            // If the failure came before the report's closing
                                            // brace, the remaining report-level values are still
                                            // read into the header so the rejection carries them.
                                            if (!iTmp1)
                                            {
                                                string propertyRptName = "";
                                                while (reader.Read())
                                                {
                                                    if (!string.IsNullOrEmpty(propertyRptName))
                                                    {
                                                        PropertyInfo pi = bankStmtRpt.GetType().GetProperty(propertyRptName);
                                                        if (pi != null)
                                                        {
                                                            if (Debug)
                                                                Console.WriteLine("\t\tReport -> PropertyName :[" + propertyRptName + "] Value :[" + reader.Value + "]");
                                                            pi.SetValue(bankStmtRpt, Convert.ChangeType(reader.Value, pi.PropertyType, CultureInfo.InvariantCulture));
                                                            propertyRptName = "";
                                                        }
                                                        else
                                                        {
                                                            if (Debug)
                                                                Console.WriteLine("\t\t" + propertyRptName + " does not exist for Report level.");
                                                        }
                                                    }

                                                    if (reader.TokenType.ToString() == "PropertyName")
                                                    {
                                                        propertyRptName = reader.Value.ToString();
                                                    }

                                                    // Reading stops at the first EndObject met, which is
                                                    // taken as the report's end.
                                                    if (reader.TokenType.ToString() == "EndObject")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }

                                            // The rejection is listed like a created report, with
                                            // error text in the form "[path] [message]"; for
                                            // example it begins "[Report[1].Entry[3].Amount] ["
                                            // for a failure on that amount.
                                            if (lNbRptCreated > 0 || lNbRptRejected > 0)
                                                swReport.Write(",");
                                            ++lNbRptRejected;
                                            m_GenRpt(swReport, bankStmtRpt, "[" + sPath + "] [" + e.Message + "]");

                                            // Drops all state of the failed report so none of it
                                            // reaches the next one.
                                            bankStmtRpt = null;
                                            bankStmtRpt = new Report();
                                            entryCharges.Clear();
                                            entryInterests.Clear();
                                            entryDetailsCharges.Clear();
                                            entryDetailsInterests.Clear();
                                            dicEntryDetailsCharges.Clear();
                                            dicEntryDetailsInterest.Clear();

                                            // Rolls back only when BeginTrans ran and no commit
                                            // followed.
                                            if (iStatus != 0)
                                            {
                                                ado_Conn.RollbackTrans();
                                                iStatus = 0;
                                            }

                                            // Leaves the shared command without parameters, as
                                            // every statement path expects.
                                            for (int i = ado_Comm.Parameters.Count - 1; i >= 0; i--)
                                                ado_Comm.Parameters.Delete(i);

                                            // Discards the half-written spool; the next report
                                            // opens a fresh one.
                                            if (swSqlFile != null)
                                            {
                                                swSqlFile.Close();
                                                swSqlFile.Dispose();
                                                swSqlFile = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside reports, values go to the root object with the
                                        // same setter pattern. This conversion passes no culture,
                                        // so it uses the current culture.
                                        if (!string.IsNullOrEmpty(propertyName))
                                        {
                                            PropertyInfo pi = root.GetType().GetProperty(propertyName);
                                            if (pi != null)
                                            {
                                                if (Debug)
                                                    Console.WriteLine("\t\root -> PropertyName :[" + propertyName + "] Value :[" + reader.Value + "]");
                                                pi.SetValue(root, Convert.ChangeType(reader.Value, pi.PropertyType));
                                                propertyName = "";
                                            }
                                            else
                                            {
                                                if (Debug)
                                                    Console.WriteLine("\t\t" + propertyName + " does not exist for root level.");
                                            }
                                        }

                                        if (reader.TokenType.ToString() == "PropertyName")
                                        {
                                            propertyName = reader.Value.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Closes the report list once all input files have been read.
                swReport.Write("]");
                // When no report was created or rejected, a root ErrorCode turns the run into an
                // error carrying the root's message and error string. With message "text" and a
                // blank ErrorString, the text is "ErrorMessage [text] ErrorString []".
                if (lNbRptCreated == 0 && lNbRptRejected == 0)
                {
                    if (!string.IsNullOrWhiteSpace(root.ErrorCode))
                    {
                        throw new Exception("ErrorMessage [" + (string.IsNullOrWhiteSpace(root.ErrorMessage) ? ""  : root.ErrorMessage) 
                                                             + "] ErrorString [" + (string.IsNullOrWhiteSpace(root.ErrorString) ? "" : root.ErrorString) + "]");
                    }
                }
                // Write with a format string fills in the counters: 2 created and 1 rejected give
                // "nbrstmtcreated": "2", "nbrstmtrejected": "1", followed by the STMTMODE value as
                // mode.
                swReport.Write(",\"nbrstmtcreated\": \"{0}\", \"nbrstmtrejected\": \"{1}\", \"mode\": \"{2}\"", lNbRptCreated, lNbRptRejected, p_hashParams["STMTMODE"]);
                swReport.Write("}");
            }

            catch (Exception e)
            {
                // Run-level failure handling: debug output, rollback of an open transaction, then
                // the connection is closed.
                if (Debug)
                    Console.WriteLine("RecordJob error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if (ado_Conn != null && ado_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    if (iStatus != 0)
                        ado_Conn.RollbackTrans();

                    ado_Conn.Close();
                }

                // Only the message is passed on, so callers receive neither the original exception
                // type nor its stack trace.
                throw new Exception(e.Message);
            }

            finally
            {
                // The state check keeps the connection from being closed a second time when the
                // catch block has already closed it.
                if (ado_Conn != null && ado_Conn.State == (int)ObjectStateEnum.adStateOpen)
                    ado_Conn.Close();

                if (swReport != null)
                {
                    swReport.Close();
                    swReport.Dispose();
                }

                // Closes a spool writer left open when the run ended partway through a report.
                if(swSqlFile != null)
                {
                    swSqlFile.Close();
                    swSqlFile.Dispose();
                }
                // The spool is kept on disk under Debug for inspection and deleted otherwise.
                if (!Debug)
                {
                    if (File.Exists(reportSqlPath))
                        File.Delete(reportSqlPath);
                }
            }
        }
    }
}
