/*
 * Streams JSON notification files token by token with a JsonTextReader, filling a Notification and
 * its nested entries, details, charges and interest by reflection from property names, and stores
 * each notification in the database in its own transaction. While a notification is read, the
 * m_GetSqlFor* helpers turn each finished entry into SQL lines buffered in a temporary request
 * file. At the notification's closing brace, the header is stored through the mode helper or
 * m_GetSqlForNtf, the account tables are synchronised, and the request file is replayed with
 * generated ids substituted. Each notification becomes an accepted or rejected element of a JSON
 * report, and a failure rolls back only that notification.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using ADODB;
using UMAPILib;
using DORTAREN;
using System.Reflection;
using System.IO.Compression;
using Newtonsoft.Json;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        ///     Import notifications from json file to database
        /// </summary>
        /// <param name="p_hashParams"></param>
        /// <param name="p_strReportFile"></param>
        private void m_RunJsonToDatabaseNtf(Hashtable p_hashParams, string p_strReportFile)
        {
            // One ADO connection serves the whole run. Each notification is committed or rolled
            // back in its own transaction on it, and the finally block closes the connection if it
            // is still open.
            Connection connection = new Connection();

            // All statements run through this single command. Helpers receive it by reference, and
            // every use ends by emptying its Parameters collection, so the next statement does not
            // inherit parameters from the previous one.
            Command command = new Command();

            // Recordset reused by every query that returns rows: the new header id on MSSQL, each
            // new entry id on MSSQL, and the account and currency lookups. It is closed and set to
            // null after the lookups and the entry inserts.
            ADODB.Recordset rstFi = null;
            // Writer for the JSON report. It is opened before the connection and closed in the
            // finally block, so a failure at any later step still releases the file.
            StreamWriter swrtRpt = null;
            // Writer for the temporary request file that holds one notification's generated SQL.
            // It is null until the first notification starts. It is closed and nulled before the
            // file is replayed or after a failure, and it is recreated either on the success path
            // or when the next notification starts.
            StreamWriter swrtReq = null;

            // Notification currently being filled from the stream. After each accepted or rejected
            // notification it is replaced by a new instance, so no header value carries over to
            // the next one.
            Notification notification = new Notification();// Notification
            // Receives properties read at root level, outside the notification objects. Its
            // ErrorCode, ErrorMessage and ErrorString are checked at the end when no notification
            // was processed.
            Root root = new Root();// Root

            // Details of the entry currently being read. The list is cleared when an Entry array
            // starts and again after the entry's SQL is written.
            List<EntryDetailsNtf> lstEntryDetailsNtf = new List<EntryDetailsNtf>();

            // Charges and interest of each pending detail, keyed by the detail object's
            // GetHashCode. A detail is added at its closing brace and removed once its SQL is
            // written at the end of its entry, so both dictionaries are empty between entries.
            // Dictionary.Add throws on a duplicate key, and that exception rejects the whole
            // notification through the inner catch block.
            Dictionary<int, List<EntryDetailsChargesNtf>> dicEntryDetailsCharges = new Dictionary<int, List<EntryDetailsChargesNtf>>();
            Dictionary<int, List<EntryDetailsInterestNtf>> dicEntryDetailsInterest = new Dictionary<int, List<EntryDetailsInterestNtf>>();
            // Charges and interest found directly under an entry rather than under one of its
            // details. Their SQL is written after all of the entry's details, and the lists are
            // then cleared.
            List<EntryChargesNtf> lstEntryChargesNtf = new List<EntryChargesNtf>();
            List<EntryInterestNtf> lstEntryInterestNtf = new List<EntryInterestNtf>();

            // Staging lists for the detail currently being read. At the detail's closing brace
            // they are copied into the dictionaries above and cleared, so each detail starts with
            // empty lists.
            List<EntryDetailsChargesNtf> lstEntryDetailsCharges = new List<EntryDetailsChargesNtf>();
            List<EntryDetailsInterestNtf> lstEntryDetailsInterest = new List<EntryDetailsInterestNtf>();

            // Out argument required by Command.Execute; its value is not read afterwards.
            object recordsAffected = Type.Missing;

            // acc holds the value BeginTrans returned and is reset to 0 at commit or rollback;
            // both catch blocks roll back only while it is non-zero. iAccepted and iRejected count
            // report elements and also decide whether a comma must precede the next one.
            int acc = 0, iAccepted = 0, iRejected = 0;
            // Index of the next notification expected in the current file, compared with the
            // reader path Notification[n]. For example, once two notifications have started it is
            // 2, and only a StartObject with path Notification[2] begins the next one.
            int iFileOffset = 0;

            // Set once a notification's closing brace has been handled. The inner catch block
            // reads it to decide whether the header properties still ahead in the stream must be
            // read for the rejection report.
            bool bIsEndNotification = false;
            // Distinct BTC codes of the current notification's entries, each quoted and separated
            // by commas: entries with codes A, B, A give 'A','B'. It is reset when a notification
            // starts and passed to the replace and error helpers. An empty list rejects the
            // notification.
            string sBTClist = "";

            // Path built from the temp directory and the IDJOB parameter; for example, IDJOB 42
            // gives 42_request.out in the temp folder. The file is truncated for each notification
            // and deleted in the finally block unless Debug is set.
            String reqFile = Path.GetTempPath() + p_hashParams["IDJOB"] + "_request.out";

            try
            {
                // Only modes 0 (replace), 1 (add) and 2 (error) are accepted, and the check runs
                // before the report or the connection is opened. The casts require STMTMODE to be
                // stored as a boxed int.
                if (((int)p_hashParams["STMTMODE"] != 0) && ((int)p_hashParams["STMTMODE"] != 1) && ((int)p_hashParams["STMTMODE"] != 2))
                    throw new Exception(String.Format("Import mode unknown [{0}]", p_hashParams["STMTMODE"]));

                swrtRpt = new StreamWriter(p_strReportFile);

                // The client-side cursor and, on MSSQL, read-uncommitted isolation are set before
                // Open so that they apply to this connection.
                connection.CursorLocation = CursorLocationEnum.adUseClient;
                if (DsnFiType == (int)dlFIBASEICompare.DB_MSSQL) connection.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;
                connection.Open(DsnFi);

                command.ActiveConnection = connection;


                /* Write report output */
                swrtRpt.Write("{\"notification_list\": [");
                /* -----> Start Streamreader
                 * https://www.codeproject.com/Articles/1175099/Optimizing-Huge-JSON-Files-Parsing-with-Csharp-to
                 */
                JsonSerializer serializer = new JsonSerializer();
                List<string> fileToProcess = new List<string>();
                // CAMT054 input is split over numbered files STMTOUTFILE.0, STMTOUTFILE.1 and so
                // on. They are collected in order until the first missing index: with .0 and .1
                // present and .2 absent, two files are processed. If .0 is absent, no file is
                // processed and the report holds an empty list. Other formats read STMTOUTFILE
                // itself.
                if (string.Compare(p_hashParams["STMTFORMAT"].ToString(), "CAMT054") == 0)
                {
                    var ok = true;
                    int i = 0;
                    while (ok)
                    {
                        // Indexes are probed with File.Exists one at a time, so a gap ends the
                        // list even if higher-numbered files exist.
                        if (File.Exists(p_hashParams["STMTOUTFILE"].ToString() + "." + i))
                            fileToProcess.Add(p_hashParams["STMTOUTFILE"].ToString() + "." + i);
                        else
                            ok = false;
                        i++;
                    }
                }
                else
                {
                    fileToProcess.Add(p_hashParams["STMTOUTFILE"].ToString());
                }

                /* Loop on file to process
                 * If many CAMT054 file was merged
                 */
                foreach (String file in fileToProcess)
                {
                    // Each file's Notification array restarts at index 0, so the expected offset
                    // is reset for every file.
                    iFileOffset = 0;
                    /* Use 'using' to close it  */
                    using (FileStream fileStream = System.IO.File.Open(file, FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            using (JsonTextReader jsonReader = new JsonTextReader(reader))
                            {
                                // Root-level property name waiting for its value token. It is used
                                // only by the else branch, which handles tokens outside a
                                // notification.
                                string sPropName = string.Empty;
                                while (jsonReader.Read())
                                {
                                    // A notification start is recognised by the exact path
                                    // Notification[n] on a StartObject token, with n equal to the
                                    // expected offset. Nested objects have longer paths and do not
                                    // match.
                                    if (string.Compare(jsonReader.Path, "Notification[" + iFileOffset.ToString() + "]") == 0 && jsonReader.TokenType.ToString() == "StartObject")
                                    {
                                        try
                                        {
                                            // The offset is advanced at once, so the matching test
                                            // inside the inner loop waits for the following
                                            // notification.
                                            iFileOffset++;
                                            bIsEndNotification = false;
                                            sBTClist = "";

                                            // The request file is opened here for the first
                                            // notification and after a failure, which leaves the
                                            // writer null. Opening with append set to false
                                            // discards SQL left from an earlier notification.
                                            if (swrtReq == null)
                                                swrtReq = new StreamWriter(reqFile, false);


                                            /* Loop on notification */
                                            string sPropNameEntry = string.Empty;
                                            // This loop stays in control for the rest of the
                                            // array. Later notifications are recognised just below
                                            // and flow through the same branches. Only the
                                            // EndArray of Notification, an exception or the end of
                                            // the stream leaves it.
                                            while (jsonReader.Read())
                                            {
                                                // Start of the next notification inside the same
                                                // loop: the offset advances and the BTC list is
                                                // reset. The notification object was already
                                                // replaced when the previous one was committed.
                                                if (string.Compare(jsonReader.Path, "Notification[" + iFileOffset.ToString() + "]") == 0 && jsonReader.TokenType.ToString() == "StartObject")
                                                {
                                                    iFileOffset++;
                                                    sBTClist = "";
                                                }
                                                /* Write last element from file */
                                                if (string.Compare(jsonReader.Path, "Notification") == 0 && jsonReader.TokenType.ToString() == "EndArray")
                                                {
                                                    // The closing bracket of the Notification array ends
                                                    // this loop. The same test at the end of the outer
                                                    // loop's body then stops reading the file.
                                                    break;
                                                }

                                                // Header values are assigned one token late. A
                                                // PropertyName token stores its name just below, and
                                                // the next token, which carries the value, is
                                                // converted with Convert.ChangeType under the
                                                // invariant culture; for example, the JSON string
                                                // "12.50" becomes 12.50 in a decimal property. The
                                                // names of the nested arrays are excluded. An
                                                // unknown name stays pending and is retried on each
                                                // following token until another PropertyName
                                                // replaces it.
                                                if (!string.IsNullOrEmpty(sPropNameEntry) && sPropNameEntry != "Entry" && sPropNameEntry != "Charges" && sPropNameEntry != "Interest")
                                                {
                                                    PropertyInfo infoEntity = notification.GetType().GetProperty(sPropNameEntry);
                                                    if (infoEntity != null)
                                                    {
                                                        // In Debug mode each assignment is logged with its
                                                        // level, property name and value, and names missing
                                                        // from the target class are reported instead of
                                                        // raising an error.
                                                        if (Debug) Console.WriteLine("\t\tNotification -> PropertyName :[" + sPropNameEntry + "] Value :[" + jsonReader.Value + "]");

                                                        // A value that cannot be converted to the property
                                                        // type makes ChangeType throw, and the inner catch
                                                        // block then rejects the whole notification.
                                                        infoEntity.SetValue(notification, Convert.ChangeType(jsonReader.Value, infoEntity.PropertyType, CultureInfo.InvariantCulture));
                                                        // Clearing the pending name marks the value as
                                                        // consumed, so later tokens are not assigned to the
                                                        // same property.
                                                        sPropNameEntry = "";
                                                    }
                                                    else
                                                    {
                                                        if (Debug) Console.WriteLine("\t\t" + sPropNameEntry + " does not exist for Notification level.");
                                                    }
                                                }

                                                /* Check start entry */
                                                if (jsonReader.TokenType.ToString() == "PropertyName")
                                                    sPropNameEntry = jsonReader.Value.ToString();

                                                // An Entry property opens the entries array. The
                                                // loop below consumes every token in it, including
                                                // nested details, charges and interest, and returns
                                                // at the array's EndArray.
                                                if (jsonReader.TokenType.ToString() == "PropertyName" && jsonReader.Value.ToString() == "Entry")
                                                {
                                                    // One EntryNtf instance is filled per entry and
                                                    // replaced with a fresh one after the entry's SQL
                                                    // has been written.
                                                    EntryNtf entry = new EntryNtf();
                                                    /* Loop on entry */
                                                    string sPropNameEntryDetails = string.Empty;
                                                    // Details left from a previous Entry array are
                                                    // dropped before new ones are collected.
                                                    lstEntryDetailsNtf.Clear();

                                                    while (jsonReader.Read())
                                                    {
                                                        // An empty Entry array ends the loop at once, without
                                                        // writing an entry.
                                                        if (jsonReader.TokenType.ToString() == "EndArray" && jsonReader.Path.EndsWith(".Entry"))
                                                        {
                                                            break;
                                                        }
                                                        // Entry-level fields use the same one-token-late
                                                        // assignment, against EntryNtf. The EntryDetails
                                                        // name is excluded because that array is handled by
                                                        // its own loop.
                                                        if (!string.IsNullOrEmpty(sPropNameEntryDetails) && sPropNameEntryDetails != "EntryDetails")
                                                        {
                                                            PropertyInfo infoEntity = entry.GetType().GetProperty(sPropNameEntryDetails);
                                                            if (infoEntity != null)
                                                            {
                                                                if (Debug) Console.WriteLine("\t\tEntry -> PropertyName :[" + sPropNameEntryDetails + "] Value :[" + jsonReader.Value + "]");

                                                                infoEntity.SetValue(entry, Convert.ChangeType(jsonReader.Value, infoEntity.PropertyType, CultureInfo.InvariantCulture));
                                                                sPropNameEntryDetails = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug) Console.WriteLine("\t\t" + sPropNameEntryDetails + " does not exist for Entry level.");
                                                            }
                                                        }

                                                        /* Check start entry charges */
                                                        if (jsonReader.TokenType.ToString() == "PropertyName")
                                                            sPropNameEntryDetails = jsonReader.Value.ToString();

                                                        /* Entry Interest */
                                                        if (jsonReader.TokenType.ToString() == "PropertyName" && jsonReader.Value.ToString() == "Interest")
                                                        {
                                                            // Interest directly under the entry is read object
                                                            // by object. The scalar fields of each object are
                                                            // set on EntryInterestNtf through the same deferred
                                                            // name lookup.
                                                            EntryInterestNtf interest = new EntryInterestNtf();
                                                            /* Loop on entry Interest */
                                                            string sPropNameEntryInterest = string.Empty;
                                                            while (jsonReader.Read())
                                                            {
                                                                if (!string.IsNullOrEmpty(sPropNameEntryDetails))
                                                                {
                                                                    PropertyInfo infoEntryInterest = interest.GetType().GetProperty(sPropNameEntryInterest);
                                                                    if (infoEntryInterest != null)
                                                                    {
                                                                        if (Debug) Console.WriteLine("\t\tInterest -> PropertyName :[" + sPropNameEntryInterest + "] Value :[" + jsonReader.Value + "]");

                                                                        infoEntryInterest.SetValue(interest, Convert.ChangeType(jsonReader.Value, infoEntryInterest.PropertyType, CultureInfo.InvariantCulture));
                                                                        sPropNameEntryInterest = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug) Console.WriteLine("\t\t" + sPropNameEntryInterest + " does not exist for Interest level.");
                                                                    }
                                                                }

                                                                /* Check end of entry */
                                                                if (jsonReader.TokenType.ToString() == "PropertyName")
                                                                    sPropNameEntryInterest = jsonReader.Value.ToString();

                                                                /* End of Entry Interest */
                                                                if (jsonReader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    // At each interest object's closing brace, the
                                                                    // object is stored and a new one is started. One
                                                                    // extra token is then read ahead: an EndArray ends
                                                                    // the Interest array, and anything else, normally
                                                                    // the next StartObject, lets the loop continue.
                                                                    if (Debug) Console.WriteLine("EndObject Interest");
                                                                    lstEntryInterestNtf.Add(interest);
                                                                    interest = null;
                                                                    interest = new EntryInterestNtf();
                                                                    // The look-ahead token is checked only for EndArray.
                                                                    // The next Read at the top of the loop moves past
                                                                    // it, so it never reaches the field assignment.
                                                                    jsonReader.Read();

                                                                    /* Exit while */
                                                                    if (jsonReader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        /* DONE - BREAK while loop */
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        /* Entry Charges */
                                                        if (jsonReader.TokenType.ToString() == "PropertyName" && jsonReader.Value.ToString() == "Charges")
                                                        {
                                                            // Charges directly under the entry are read the same
                                                            // way into EntryChargesNtf objects and gathered in
                                                            // lstEntryChargesNtf.
                                                            EntryChargesNtf charges = new EntryChargesNtf();
                                                            /* Loop on entry Charges */
                                                            string sPropNameEntryCharges = string.Empty;
                                                            while (jsonReader.Read())
                                                            {
                                                                if (!string.IsNullOrEmpty(sPropNameEntryDetails))
                                                                {
                                                                    PropertyInfo infoEntryCharges = charges.GetType().GetProperty(sPropNameEntryCharges);
                                                                    if (infoEntryCharges != null)
                                                                    {
                                                                        if (Debug) Console.WriteLine("\t\tCharges -> PropertyName :[" + sPropNameEntryCharges + "] Value :[" + jsonReader.Value + "]");

                                                                        infoEntryCharges.SetValue(charges, Convert.ChangeType(jsonReader.Value, infoEntryCharges.PropertyType, CultureInfo.InvariantCulture));
                                                                        sPropNameEntryCharges = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug) Console.WriteLine("\t\t" + sPropNameEntryCharges + " does not exist for Charges level.");
                                                                    }
                                                                }
                                                                /* Check end of entry */
                                                                if (jsonReader.TokenType.ToString() == "PropertyName")
                                                                    sPropNameEntryCharges = jsonReader.Value.ToString();


                                                                /* End of Entry Charges */
                                                                if (jsonReader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    // A charges object is complete: it is stored,
                                                                    // replaced, and followed by a one-token look-ahead,
                                                                    // so an EndArray closes the Charges array.
                                                                    if (Debug) Console.WriteLine("EndObject Charges");
                                                                    lstEntryChargesNtf.Add(charges);
                                                                    charges = null;
                                                                    charges = new EntryChargesNtf();
                                                                    jsonReader.Read();

                                                                    /* Exit while */
                                                                    if (jsonReader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        /* DONE - BREAK while loop */
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Each EntryDetails object is read field by field.
                                                        // Its own Interest and Charges arrays go into the
                                                        // staging lists until the detail's closing brace.
                                                        if (jsonReader.TokenType.ToString() == "PropertyName" && jsonReader.Value.ToString() == "EntryDetails")
                                                        {
                                                            EntryDetailsNtf entryDetails = new EntryDetailsNtf();
                                                            /* Loop on entry */
                                                            string sPropNameEntryDetail = string.Empty;
                                                            while (jsonReader.Read())
                                                            {
                                                                if (!string.IsNullOrEmpty(sPropNameEntryDetails))
                                                                {
                                                                    PropertyInfo infoEntryDetails = entryDetails.GetType().GetProperty(sPropNameEntryDetail);
                                                                    if (infoEntryDetails != null)
                                                                    {
                                                                        if (Debug) Console.WriteLine("\t\tEntryDetails -> PropertyName :[" + sPropNameEntryDetail + "] Value :[" + jsonReader.Value + "]");

                                                                        infoEntryDetails.SetValue(entryDetails, Convert.ChangeType(jsonReader.Value, infoEntryDetails.PropertyType, CultureInfo.InvariantCulture));
                                                                        sPropNameEntryDetail = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug) Console.WriteLine("\t\t" + sPropNameEntryDetail + " does not exist for EntryDetails level.");
                                                                    }
                                                                }

                                                                /* Entry Details Interest */
                                                                /* Check beginning of entry details interest */
                                                                if (jsonReader.TokenType.ToString() == "PropertyName")
                                                                    sPropNameEntryDetail = jsonReader.Value.ToString();

                                                                if (jsonReader.TokenType.ToString() == "PropertyName" && jsonReader.Value.ToString() == "Interest")
                                                                {
                                                                    // Interest under a detail is read like entry-level
                                                                    // interest but staged in lstEntryDetailsInterest, so
                                                                    // it stays attached to the detail being read.
                                                                    EntryDetailsInterestNtf interest = new EntryDetailsInterestNtf();
                                                                    /* Loop on entry detail Interest */
                                                                    string sPropNameEntryDetailInterest = string.Empty;
                                                                    while (jsonReader.Read())
                                                                    {
                                                                        if (!string.IsNullOrEmpty(sPropNameEntryDetails))
                                                                        {
                                                                            PropertyInfo infoEntryInterest = interest.GetType().GetProperty(sPropNameEntryDetailInterest);
                                                                            if (infoEntryInterest != null)
                                                                            {
                                                                                if (Debug) Console.WriteLine("\t\tEntryDetails\\Interest -> PropertyName :[" + sPropNameEntryDetailInterest + "] Value :[" + jsonReader.Value + "]");

                                                                                infoEntryInterest.SetValue(interest, Convert.ChangeType(jsonReader.Value, infoEntryInterest.PropertyType, CultureInfo.InvariantCulture));
                                                                                sPropNameEntryDetailInterest = "";
                                                                            }
                                                                            else
                                                                            {
                                                                                if (Debug) Console.WriteLine("\t\t" + sPropNameEntryDetailInterest + " does not exist for EntryDetails\\Interest level.");
                                                                            }
                                                                        }
                                                                        /* Check end of entry detail interest */
                                                                        if (jsonReader.TokenType.ToString() == "PropertyName")
                                                                            sPropNameEntryDetailInterest = jsonReader.Value.ToString();

                                                                        /* End of Entry Details Interest */
                                                                        if (jsonReader.TokenType.ToString() == "EndObject")
                                                                        {
                                                                            // An interest object of a detail is finished; the
                                                                            // look-ahead read ends this loop at the array's
                                                                            // EndArray.
                                                                            if (Debug) Console.WriteLine("EndObject EntryDetails\\Interest");
                                                                            lstEntryDetailsInterest.Add(interest);
                                                                            interest = null;
                                                                            interest = new EntryDetailsInterestNtf();
                                                                            jsonReader.Read();

                                                                            /* Exit while */
                                                                            if (jsonReader.TokenType.ToString() == "EndArray")
                                                                            {
                                                                                /* DONE - BREAK while loop */
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                /* Entry Details Charges */
                                                                if (jsonReader.TokenType.ToString() == "PropertyName" && jsonReader.Value.ToString() == "Charges")
                                                                {
                                                                    // Charges under a detail are staged in
                                                                    // lstEntryDetailsCharges in the same way.
                                                                    EntryDetailsChargesNtf charges = new EntryDetailsChargesNtf();
                                                                    /* Loop on entry detail Charges */
                                                                    string sPropNameEntryDetailCharges = string.Empty;
                                                                    while (jsonReader.Read())
                                                                    {
                                                                        if (!string.IsNullOrEmpty(sPropNameEntryDetails))
                                                                        {
                                                                            PropertyInfo infoEntryCharges = charges.GetType().GetProperty(sPropNameEntryDetailCharges);
                                                                            if (infoEntryCharges != null)
                                                                            {
                                                                                if (Debug) Console.WriteLine("\t\tCharges -> PropertyName :[" + sPropNameEntryDetailCharges + "] Value :[" + jsonReader.Value + "]");

                                                                                infoEntryCharges.SetValue(charges, Convert.ChangeType(jsonReader.Value, infoEntryCharges.PropertyType, CultureInfo.InvariantCulture));
                                                                                sPropNameEntryDetailCharges = "";
                                                                            }
                                                                            else
                                                                            {
                                                                                if (Debug) Console.WriteLine("\t\t" + sPropNameEntryDetailCharges + " does not exist for Charges level.");
                                                                            }
                                                                        }
                                                                        /* Check end of entry detail charges */
                                                                        if (jsonReader.TokenType.ToString() == "PropertyName")
                                                                            sPropNameEntryDetailCharges = jsonReader.Value.ToString();

                                                                        /* End of Entry Details Charges */
                                                                        if (jsonReader.TokenType.ToString() == "EndObject")
                                                                        {
                                                                            // A charges object of a detail is finished: it is
                                                                            // staged, replaced, and followed by a look-ahead
                                                                            // read that detects the end of the array.
                                                                            if (Debug) Console.WriteLine("EndObject Charges");
                                                                            lstEntryDetailsCharges.Add(charges);
                                                                            charges = null;
                                                                            charges = new EntryDetailsChargesNtf();
                                                                            jsonReader.Read();

                                                                            /* Exit while */
                                                                            if (jsonReader.TokenType.ToString() == "EndArray")
                                                                            {
                                                                                /* DONE - BREAK while loop */
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                /* End of Entry Details */
                                                                if (jsonReader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    // At a detail's closing brace, the detail joins the
                                                                    // entry's list, and copies of its staged charges and
                                                                    // interest are stored under its hash code. Copies
                                                                    // are needed because the staging lists are cleared
                                                                    // right away for the next detail. A detail without
                                                                    // charges or interest still gets empty lists, so the
                                                                    // lookups made when the entry is written always find
                                                                    // its key.
                                                                    if (Debug) Console.WriteLine("EndObject EntryDetails");
                                                                    lstEntryDetailsNtf.Add(entryDetails);
                                                                    /* Add list */
                                                                    dicEntryDetailsCharges.Add(entryDetails.GetHashCode(), new List<EntryDetailsChargesNtf>(lstEntryDetailsCharges));
                                                                    lstEntryDetailsCharges.Clear();

                                                                    dicEntryDetailsInterest.Add(entryDetails.GetHashCode(), new List<EntryDetailsInterestNtf>(lstEntryDetailsInterest));
                                                                    lstEntryDetailsInterest.Clear();

                                                                    entryDetails = null;
                                                                    // A fresh detail object is started, and a one-token
                                                                    // look-ahead detects the end of the EntryDetails
                                                                    // array.
                                                                    entryDetails = new EntryDetailsNtf();
                                                                    jsonReader.Read();

                                                                    /* Exit while */
                                                                    if (jsonReader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        /* DONE - BREAK while loop */
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        /* End of Entry */
                                                        if (jsonReader.TokenType.ToString() == "EndObject")
                                                        {
                                                            /* N entry */
                                                            notification.NtfNbrEntry++;

                                                            // NtfNbrEntry has just counted this entry. Its BTC
                                                            // code is added to the list, and its SQL is written
                                                            // to the request file before the entry object is
                                                            // reset.
                                                            if (Debug) Console.WriteLine("EndObject Entry");
                                                            /* sBTClist */
                                                            if (!string.IsNullOrEmpty(entry.BTCInternalCode))
                                                            {
                                                                // A code is added only if its quoted form is not
                                                                // already in the list, so the list holds each code
                                                                // once. Entries with an empty code do not
                                                                // contribute.
                                                                if (!sBTClist.Contains("'" + entry.BTCInternalCode + "'"))
                                                                {
                                                                    if (string.IsNullOrEmpty(sBTClist))
                                                                        sBTClist = "'" + entry.BTCInternalCode + "'";
                                                                    else
                                                                        sBTClist += ",'" + entry.BTCInternalCode + "'";
                                                                }
                                                            }
                                                            /* Write to file */
                                                            swrtReq.Write(m_GetSqlForEntry(entry));
                                                            // SQL order in the request file: the entry first,
                                                            // then each detail immediately followed by its
                                                            // charges and interest, and finally the entry-level
                                                            // charges and interest. The replay treats every line
                                                            // starting with INSERT INTO DTSACCTNTF_ENTRY as a
                                                            // new entry, so everything written after it is bound
                                                            // to that entry's id.
                                                            foreach (EntryDetailsNtf entryDetail in lstEntryDetailsNtf)
                                                            {
                                                                swrtReq.Write(m_GetSqlForEntryDetails(entryDetail));
                                                                // The lookups are skipped when a dictionary is
                                                                // empty. Otherwise the detail's key is read, written
                                                                // out and removed, so both dictionaries are empty
                                                                // again once the entry's last detail is written.
                                                                if (dicEntryDetailsCharges.Count > 0)
                                                                {
                                                                    foreach (EntryDetailsChargesNtf entryDetailsCharge in dicEntryDetailsCharges[entryDetail.GetHashCode()])
                                                                    {
                                                                        swrtReq.Write(m_GetSqlForEntryDetailsCharges(entryDetailsCharge));
                                                                    }
                                                                    /* Clear list */
                                                                    dicEntryDetailsCharges[entryDetail.GetHashCode()].Clear();
                                                                    dicEntryDetailsCharges.Remove(entryDetail.GetHashCode());
                                                                }
                                                                if (dicEntryDetailsInterest.Count > 0)
                                                                {
                                                                    foreach (EntryDetailsInterestNtf entryDetailsInterest in dicEntryDetailsInterest[entryDetail.GetHashCode()])
                                                                    {
                                                                        swrtReq.Write(m_GetSqlForEntryDetailsInterest(entryDetailsInterest));
                                                                    }
                                                                    /* Clear list */
                                                                    dicEntryDetailsInterest[entryDetail.GetHashCode()].Clear();
                                                                    dicEntryDetailsInterest.Remove(entryDetail.GetHashCode());
                                                                }
                                                            }
                                                            // The entry-level lists are emptied after writing,
                                                            // so the next entry starts without them.
                                                            lstEntryDetailsNtf.Clear();

                                                            foreach (EntryChargesNtf entryCharges in lstEntryChargesNtf)
                                                            {
                                                                swrtReq.Write(m_GetSqlForEntryCharges(entryCharges));
                                                            }
                                                            lstEntryChargesNtf.Clear();
                                                            foreach (EntryInterestNtf entryInterest in lstEntryInterestNtf)
                                                            {
                                                                swrtReq.Write(m_GetSqlForEntryInterest(entryInterest));
                                                            }
                                                            lstEntryInterestNtf.Clear();

                                                            // A fresh entry is started for the next element,
                                                            // then one token is read ahead. An EndArray closes
                                                            // the Entry array and ends this loop; otherwise the
                                                            // next entry's StartObject is consumed here.
                                                            entry = null;
                                                            entry = new EntryNtf();
                                                            jsonReader.Read();

                                                            /* Exit while */
                                                            if (jsonReader.TokenType.ToString() == "EndArray")
                                                            {
                                                                /* DONE - BREAK while loop */
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                /* Write last element from file */
                                                if (jsonReader.TokenType.ToString() == "EndObject")
                                                {
                                                    // An EndObject reached at this level is taken as the
                                                    // notification's closing brace, and from here the
                                                    // notification is stored.
                                                    bIsEndNotification = true;

                                                    int idNtfCreated = 0;
                                                    if (Debug) Console.WriteLine("EndObject Notif");

                                                    // Closing the request writer flushes the buffered
                                                    // SQL, so the file can be reopened for reading
                                                    // below. Setting the writer to null marks it for
                                                    // re-creation.
                                                    if (swrtReq != null)
                                                    {
                                                        swrtReq.Close();
                                                        swrtReq.Dispose();
                                                        swrtReq = null;
                                                    }

                                                    // From here every statement of this notification
                                                    // runs in one transaction. The commit follows the
                                                    // replay, and any exception before it rolls
                                                    // everything back in the inner catch block.
                                                    acc = connection.BeginTrans();

                                                    // A blank currency defaults to EUR before it is used
                                                    // for the header and the account tables.
                                                    if (String.IsNullOrWhiteSpace(notification.AccountCurrency))
                                                        notification.AccountCurrency = "EUR";

                                                    // A notification whose entries carry no BTC code,
                                                    // including one with no entries at all, is rejected
                                                    // here before any helper writes to the database.
                                                    if (String.IsNullOrEmpty(sBTClist))
                                                        throw new Exception("BTC code list is empty.");

                                                    // The mode helper receives idNtfCreated by
                                                    // reference. If it is still 0 afterwards, a new
                                                    // header row is inserted below; otherwise the id it
                                                    // set is reused and the new entries are attached to
                                                    // that header. The replace and error helpers also
                                                    // receive the BTC list, but the add helper does not.
                                                    if ((int)p_hashParams["STMTMODE"] == 0) // Replace
                                                        m_ReplaceNtf(ref command, notification, sBTClist, ref idNtfCreated);
                                                    else if ((int)p_hashParams["STMTMODE"] == 1) // Add
                                                    {
                                                        m_AddNtf(ref command, notification, ref idNtfCreated);
                                                    }
                                                    else if ((int)p_hashParams["STMTMODE"] == 2) // Error
                                                        m_ErrorNtf(ref command, notification, sBTClist, ref idNtfCreated);

                                                    // m_ManageReferential may change the owner and BIC
                                                    // through its ref parameters. A BIC of eight
                                                    // characters or fewer gets XXX appended, and the
                                                    // result must be exactly 11 characters long. An
                                                    // 8-character BIC becomes 11 and passes, a
                                                    // 6-character one becomes 9 and is rejected, a 9- or
                                                    // 10-character one is rejected unchanged, and an
                                                    // 11-character one is kept as is.
                                                    string sOwner = notification.NtfAccountOwner;
                                                    string sBIC = notification.NtfBICAccount;
                                                    m_ManageReferential(ref sOwner, ref sBIC, notification.NtfLocalAccountId, notification.AccountCurrency, ref command);
                                                    if (sBIC.Length <= 8)
                                                        sBIC += "XXX";
                                                    notification.NtfAccountOwner = sOwner;
                                                    notification.NtfBICAccount = sBIC;

                                                    if (notification.NtfBICAccount.Length != 11)
                                                        throw new System.Exception("BIC Account inccorect");

                                                    bool bCreate = false;
                                                    string sDevise, sVPNAME, sCODEAGENCE, sCurrency;

                                                    // For a new header, MSSQL returns the id as column
                                                    // IDNTF of a recordset, while other databases return
                                                    // it through an output parameter IDNTF appended for
                                                    // this call. m_GetSqlForNtf also receives the
                                                    // command by reference, so every parameter is
                                                    // removed afterwards.
                                                    if (idNtfCreated == 0)
                                                    {
                                                        if (DsnFiType == (int)dlFIBASEICompare.DB_MSSQL)
                                                        {
                                                            command.CommandText = m_GetSqlForNtf(notification, ref command, p_hashParams["STMTFORMAT"].ToString());
                                                            rstFi = command.Execute(out recordsAffected);
                                                            idNtfCreated = rstFi["IDNTF"];
                                                        }
                                                        else
                                                        {
                                                            command.CommandText = m_GetSqlForNtf(notification, ref command, p_hashParams["STMTFORMAT"].ToString());
                                                            command.Parameters.Append(command.CreateParameter("IDNTF", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamOutput, 0));
                                                            command.Execute(out recordsAffected, Type.Missing, 128);
                                                            idNtfCreated = command.Parameters["IDNTF"].Value;
                                                        }
                                                        // Parameters are deleted from the last index down,
                                                        // so removing one does not shift the indexes still
                                                        // to be visited.
                                                        for (int i = command.Parameters.Count - 1; i >= 0; i--) command.Parameters.Delete(i);
                                                    }
                                                    else
                                                    {
                                                        // When an existing header is reused, its placeholder
                                                        // entries with BTCINTERNE _NO_MVT_SAGE_ are deleted
                                                        // before the new entries are added, unless the BTC
                                                        // list equals that marker.
                                                        if (sBTClist != "_NO_MVT_SAGE_")
                                                        {
                                                            command.CommandText = "DELETE FROM DTSACCTNTF_ENTRY WHERE BTCINTERNE = '_NO_MVT_SAGE_' AND IDNTF = " + idNtfCreated;
                                                            command.Execute(out recordsAffected, Type.Missing, 128);
                                                        }
                                                    }

                                                    /* Manage Account */
                                                    sDevise = "";
                                                    // Account synchronisation is keyed on
                                                    // NtfLocalAccountId in DTSPAYCPTE. A missing account
                                                    // is inserted. An existing account has its owner and
                                                    // BIC updated when they differ, and a currency other
                                                    // than its main one is registered in
                                                    // DTSPAYCPTE_CURRENCY.
                                                    bCreate = false;
                                                    sVPNAME = "";
                                                    sCODEAGENCE = "";
                                                    // The currency is upper-cased once here, and the
                                                    // same value is used for the insert, the comparison
                                                    // with the stored currency and the currency table.
                                                    sCurrency = notification.AccountCurrency.ToUpper();

                                                    // Positional ? parameters are bound in the order
                                                    // they are appended. The single parameter of this
                                                    // lookup is removed by name right after the call.
                                                    command.CommandText = "SELECT DEVISE,VPNAME,CODEAGENCE FROM DTSPAYCPTE WHERE COMPTE = ?";
                                                    command.Parameters.Append(command.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, notification.NtfLocalAccountId));
                                                    rstFi = command.Execute(out recordsAffected);
                                                    command.Parameters.Delete("COMPTE");
                                                    // EOF on the first read means no account row exists,
                                                    // which selects the insert branch below.
                                                    if (!rstFi.EOF)
                                                    {
                                                        sDevise = rstFi["DEVISE"];
                                                        sVPNAME = rstFi["VPNAME"];
                                                        sCODEAGENCE = rstFi["CODEAGENCE"];
                                                    }
                                                    else
                                                        bCreate = true;
                                                    // The recordset is closed and cleared before the
                                                    // command is reused for the next statement.
                                                    rstFi.Close();
                                                    rstFi = null;


                                                    // A new account gets the local account id as both
                                                    // its number and its name, the adjusted BIC as
                                                    // agency code, the upper-cased currency, the owner
                                                    // as VPNAME, fixed flag values and ACTIONUSER
                                                    // $SYSTEM$.
                                                    if (bCreate)
                                                    {
                                                        command.CommandText = "INSERT INTO DTSPAYCPTE" +
                                                            "(COMPTE, NOM_COMPTE, CODEAGENCE, DEVISE, VPNAME, COMPTE_ACTIF, NON_CONTROLE, CPTEFILEECLATE, CPTECOPYBD, AS_TRANSITION_CPTE, ACTIONUSER)" +
                                                            " VALUES(?,?,?,?,?,1,0,0,0,0,'$SYSTEM$')";
                                                        command.Parameters.Append(command.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, notification.NtfLocalAccountId));
                                                        command.Parameters.Append(command.CreateParameter("NOM_COMPTE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, notification.NtfLocalAccountId));
                                                        command.Parameters.Append(command.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, sBIC));
                                                        command.Parameters.Append(command.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sCurrency));
                                                        command.Parameters.Append(command.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, sOwner));
                                                        command.Execute(out recordsAffected, Type.Missing, 128);
                                                        for (int i = command.Parameters.Count - 1; i >= 0; i--) command.Parameters.Delete(i);
                                                    }
                                                    else
                                                    {
                                                        // Stored values are right-trimmed before the
                                                        // comparison, so padding returned by fixed-width
                                                        // columns does not count as a difference. The update
                                                        // runs only if the owner or the BIC differs.
                                                        if (sVPNAME.TrimEnd().CompareTo(sOwner) != 0 || sCODEAGENCE.TrimEnd().CompareTo(sBIC) != 0)
                                                        {
                                                            command.CommandText = "UPDATE DTSPAYCPTE SET VPNAME = ?, CODEAGENCE = ? WHERE COMPTE = ?";
                                                            command.Parameters.Append(command.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, sOwner));
                                                            command.Parameters.Append(command.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, sBIC));
                                                            command.Parameters.Append(command.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, notification.NtfLocalAccountId));
                                                            command.Execute(out recordsAffected, Type.Missing, 128);
                                                            for (int i = command.Parameters.Count - 1; i >= 0; i--) command.Parameters.Delete(i);
                                                        }

                                                        // The account's main currency is compared exactly
                                                        // with the upper-cased notification currency. When
                                                        // they differ, a DTSPAYCPTE_CURRENCY row for the
                                                        // pair is added unless COUNT already finds one.
                                                        if (sDevise.CompareTo(sCurrency) != 0)
                                                        {
                                                            bCreate = false;
                                                            command.CommandText = "SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE COMPTE = ? AND DEVISE = ?";
                                                            command.Parameters.Append(command.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, notification.NtfLocalAccountId));
                                                            command.Parameters.Append(command.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sCurrency));
                                                            rstFi = command.Execute(out recordsAffected);
                                                            command.Parameters.Delete("COMPTE");
                                                            command.Parameters.Delete("DEVISE");
                                                            // A count of zero means the account does not yet
                                                            // list this currency.
                                                            if ((int)rstFi["CNT"] == 0) bCreate = true;
                                                            rstFi.Close();
                                                            rstFi = null;

                                                            if (bCreate)
                                                            {
                                                                command.CommandText = "INSERT INTO DTSPAYCPTE_CURRENCY(COMPTE, DEVISE) VALUES (?,?)";
                                                                command.Parameters.Append(command.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, notification.NtfLocalAccountId));
                                                                command.Parameters.Append(command.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, sCurrency));
                                                                command.Execute(out recordsAffected, Type.Missing, 128);
                                                                for (int i = command.Parameters.Count - 1; i >= 0; i--) command.Parameters.Delete(i);
                                                            }
                                                        }
                                                    }
                                                    // The request file is replayed here. Each line
                                                    // starting with INSERT INTO DTSACCTNTF_ENTRY runs at
                                                    // once with $$IDNTF$$ replaced by the header id. The
                                                    // entry id it yields then replaces $$IDENTRY$$ in
                                                    // the lines that follow, which are buffered by table
                                                    // and run as blocks before the next entry insert or
                                                    // at the end of the file.
                                                    using (StreamReader reqFileStream = new StreamReader(reqFile))
                                                    {
                                                        // Id of the most recent entry insert; a line
                                                        // buffered before any entry insert would receive 0.
                                                        int idntry = 0;
                                                        StringBuilder sbInsertEntry = new System.Text.StringBuilder(2048);
                                                        StringBuilder sbInsertEntryCharges = new System.Text.StringBuilder(2048);
                                                        StringBuilder sbInsertEntryInterest = new System.Text.StringBuilder(2048);
                                                        while (!reqFileStream.EndOfStream)
                                                        {
                                                            // Each line is handled as one statement, so the
                                                            // generated SQL has to keep every statement on a
                                                            // single line.
                                                            string sBlock = reqFileStream.ReadLine();

                                                            // Trace for lines E1, D1, C1, E2, D2: E1 runs and
                                                            // yields id 101. D1 goes to the general buffer, and
                                                            // C1, which names DTSACCTNTF_E_CHRGS, goes to the
                                                            // charges buffer, both with 101 substituted. E2
                                                            // first flushes the general block and then the
                                                            // charges block, runs and yields 102. D2 is buffered
                                                            // and flushed at the end of the file.
                                                            if (sBlock.StartsWith("INSERT INTO DTSACCTNTF_ENTRY "))
                                                            {
                                                                // The previous entry's pending statements are
                                                                // flushed before the next entry insert. The general
                                                                // block is prefixed with a declaration of
                                                                // @InsertedEntryDetails on MSSQL, or
                                                                // l_iIdEntryDetails otherwise, and wrapped in BEGIN
                                                                // and END. The charges block and then the interest
                                                                // block follow as separate executions.
                                                                if (sbInsertEntry.Length > 0)
                                                                {
                                                                    /* Execute EntryDetails insert query */
                                                                    command.CommandText =
                                                                        ((int)DsnFiType == (int)dlFIBASEICompare.DB_MSSQL ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : "DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n") +
                                                                        "BEGIN\r\n" +
                                                                        sbInsertEntry.ToString() + "\r\n" +
                                                                        "END;";
                                                                    command.Execute(out recordsAffected, Type.Missing, 128);
                                                                    sbInsertEntry.Clear();
                                                                }
                                                                if (sbInsertEntryCharges.Length > 0)
                                                                {
                                                                    /* Execute EntryCharges insert query */
                                                                    command.CommandText =
                                                                        "BEGIN\r\n" +
                                                                        sbInsertEntryCharges.ToString() + "\r\n" +
                                                                        "END;";
                                                                    command.Execute(out recordsAffected, Type.Missing, 128);
                                                                    sbInsertEntryCharges.Clear();
                                                                }
                                                                if (sbInsertEntryInterest.Length > 0)
                                                                {
                                                                    /* Execute EntryInterest insert query */
                                                                    command.CommandText =
                                                                        "BEGIN\r\n" +
                                                                        sbInsertEntryInterest.ToString() + "\r\n" +
                                                                        "END;";
                                                                    command.Execute(out recordsAffected, Type.Missing, 128);
                                                                    sbInsertEntryInterest.Clear();
                                                                }

                                                                if (DsnFiType == (int)dlFIBASEICompare.DB_MSSQL)
                                                                {
                                                                    // On MSSQL the entry insert returns its id as column
                                                                    // IDENTRY of a recordset; on other databases the id
                                                                    // comes back through an output parameter IDENTRY.
                                                                    command.CommandText = sBlock.Replace("$$IDNTF$$", idNtfCreated.ToString());
                                                                    rstFi = command.Execute(out recordsAffected);
                                                                    idntry = rstFi["IDENTRY"];
                                                                    rstFi.Close();
                                                                    rstFi = null;
                                                                }
                                                                else
                                                                {
                                                                    command.CommandText = sBlock.Replace("$$IDNTF$$", idNtfCreated.ToString());
                                                                    command.Parameters.Append(command.CreateParameter("IDENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamOutput, 0));
                                                                    command.Execute(out recordsAffected, Type.Missing, 128);
                                                                    idntry = command.Parameters["IDENTRY"].Value;
                                                                }
                                                                for (int i = command.Parameters.Count - 1; i >= 0; i--) command.Parameters.Delete(i);
                                                            }
                                                            else
                                                            {
                                                                /* Save query to execute */
                                                                if (sBlock.Contains("DTSACCTNTF_E_CHRGS"))
                                                                {
                                                                    // Lines are sorted by the table they name,
                                                                    // DTSACCTNTF_E_CHRGS or DTSACCTNTF_E_INTEREST, and
                                                                    // every other line goes to the general buffer. Each
                                                                    // line gets $$IDENTRY$$ replaced and a terminating
                                                                    // semicolon.
                                                                    sbInsertEntryCharges.Append(sBlock.Replace("$$IDENTRY$$", idntry.ToString()));
                                                                    sbInsertEntryCharges.Append(";");
                                                                }
                                                                else if (sBlock.Contains("DTSACCTNTF_E_INTEREST"))
                                                                {
                                                                    sbInsertEntryInterest.Append(sBlock.Replace("$$IDENTRY$$", idntry.ToString()));
                                                                    sbInsertEntryInterest.Append(";");
                                                                }
                                                                else
                                                                {
                                                                    sbInsertEntry.Append(sBlock.Replace("$$IDENTRY$$", idntry.ToString()));
                                                                    sbInsertEntry.Append(";");
                                                                }

                                                                // The final flush happens only after a buffered
                                                                // line. If the file ends with an entry insert, the
                                                                // buffers were already emptied before that insert,
                                                                // so nothing is left pending.
                                                                if (reqFileStream.EndOfStream)
                                                                {
                                                                    if (sbInsertEntry.Length > 0)
                                                                    {
                                                                        /* Execute EntryDetails insert query */
                                                                        command.CommandText =
                                                                            ((int)DsnFiType == (int)dlFIBASEICompare.DB_MSSQL ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : "DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n") +
                                                                            "BEGIN\r\n" +
                                                                            sbInsertEntry.ToString() + "\r\n" +
                                                                            "END;";
                                                                        command.Execute(out recordsAffected, Type.Missing, 128);
                                                                        sbInsertEntry.Clear();
                                                                    }
                                                                    if (sbInsertEntryCharges.Length > 0)
                                                                    {
                                                                        /* Execute EntryCharges insert query */
                                                                        command.CommandText =
                                                                            "BEGIN\r\n" +
                                                                            sbInsertEntryCharges.ToString() + "\r\n" +
                                                                            "END;";
                                                                        command.Execute(out recordsAffected, Type.Missing, 128);
                                                                        sbInsertEntryCharges.Clear();
                                                                    }
                                                                    if (sbInsertEntryInterest.Length > 0)
                                                                    {
                                                                        /* Execute EntryInterest insert query */
                                                                        command.CommandText =
                                                                            "BEGIN\r\n" +
                                                                            sbInsertEntryInterest.ToString() + "\r\n" +
                                                                            "END;";
                                                                        command.Execute(out recordsAffected, Type.Missing, 128);
                                                                        sbInsertEntryInterest.Clear();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // The commit makes the notification permanent, and
                                                    // acc is cleared so that a later failure in this run
                                                    // does not try to roll back a finished transaction.
                                                    connection.CommitTrans();
                                                    acc = 0;

                                                    // A comma precedes every report element except the
                                                    // first, whatever the outcome of the earlier ones.
                                                    if (iAccepted > 0 || iRejected > 0) swrtRpt.Write(",");
                                                    iAccepted++;
                                                    // A null error argument to m_GenRpt marks the
                                                    // accepted case; the rejected case passes the path
                                                    // and the message instead.
                                                    m_GenRpt(swrtRpt, notification, null);
                                                    // A new request writer, opened with append set to
                                                    // false, truncates the file before the next
                                                    // notification writes to it.
                                                    swrtReq = new StreamWriter(reqFile, false);
                                                    notification = null;
                                                    notification = new Notification();
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // The reader path is captured before any skipping, so
                                            // the report names the token where the failure was
                                            // raised, such as Notification[3].Entry[0].
                                            string sPath;

                                            sPath = (jsonReader.Path != null ? jsonReader.Path : "");

                                            // Skip passes over the children of the current token
                                            // and Read moves on. This repeats until Depth is 3 or
                                            // less, which takes the reader out of the nested
                                            // arrays where the failure happened.
                                            while (jsonReader.Depth > 3)
                                            {
                                                jsonReader.Skip();
                                                jsonReader.Read();
                                            }
                                            // If the failure happened before the notification's
                                            // closing brace, the remaining header properties are
                                            // read into the notification so the rejection report
                                            // still identifies it. Reading stops at its
                                            // EndObject.
                                            if (!bIsEndNotification)
                                            {
                                                string sPropNameNtf = string.Empty;
                                                while (jsonReader.Read())
                                                {
                                                    if (!string.IsNullOrEmpty(sPropNameNtf))
                                                    {
                                                        PropertyInfo infoEntity = notification.GetType().GetProperty(sPropNameNtf);
                                                        if (infoEntity != null)
                                                        {
                                                            if (Debug) Console.WriteLine("\t\tNotification -> PropertyName :[" + sPropNameNtf + "] Value :[" + jsonReader.Value + "]");

                                                            infoEntity.SetValue(notification, Convert.ChangeType(jsonReader.Value, infoEntity.PropertyType, CultureInfo.InvariantCulture));
                                                            sPropNameNtf = "";
                                                        }
                                                        else
                                                        {
                                                            if (Debug) Console.WriteLine("\t\t" + sPropNameNtf + " does not exist for Notification level.");
                                                        }
                                                    }

                                                    /* Check end of entry */
                                                    if (jsonReader.TokenType.ToString() == "PropertyName")
                                                        sPropNameNtf = jsonReader.Value.ToString();


                                                    /* End of Notification */
                                                    if (jsonReader.TokenType.ToString() == "EndObject")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            // The rejected notification is reported with the
                                            // header values read so far and an error text of the
                                            // form [path] [message].
                                            if (iAccepted > 0 || iRejected > 0) swrtRpt.Write(",");
                                            iRejected++;
                                            m_GenRpt(swrtRpt, notification, "[" + sPath + "] [" + e.Message + "]");
                                            // All per-notification state is reset, so nothing from
                                            // the failed notification is attached to the next one:
                                            // a new header object, empty staging lists and empty
                                            // dictionaries.
                                            notification = null;
                                            notification = new Notification();
                                            lstEntryChargesNtf.Clear();
                                            lstEntryInterestNtf.Clear();
                                            lstEntryDetailsCharges.Clear();
                                            lstEntryDetailsInterest.Clear();
                                            dicEntryDetailsCharges.Clear();
                                            dicEntryDetailsInterest.Clear();

                                            // A rollback happens only when this notification had
                                            // opened a transaction. Failures while parsing, before
                                            // BeginTrans, leave nothing in the database to undo.
                                            if (acc != 0)
                                            {
                                                connection.RollbackTrans();
                                                acc = 0;
                                            }
                                            // Parameters left by a failed statement are removed,
                                            // so the shared command starts clean for the next
                                            // notification.
                                            for (int i = command.Parameters.Count - 1; i >= 0; i--) command.Parameters.Delete(i);

                                            // The request writer is closed and nulled, and the
                                            // next notification start reopens it with the file
                                            // truncated.
                                            if (swrtReq != null)
                                            {
                                                swrtReq.Close();
                                                swrtReq.Dispose();
                                                swrtReq = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        /* Manage Errors message */
                                        if (!string.IsNullOrEmpty(sPropName))
                                        {
                                            // Tokens outside any notification are assigned to Root
                                            // with the same deferred name lookup and
                                            // invariant-culture conversion. Error fields such as
                                            // ErrorCode are collected this way.
                                            PropertyInfo infoEntity = root.GetType().GetProperty(sPropName);
                                            if (infoEntity != null)
                                            {
                                                if (Debug) Console.WriteLine("\t\troot -> PropertyName :[" + sPropName + "] Value :[" + jsonReader.Value + "]");

                                                infoEntity.SetValue(root, Convert.ChangeType(jsonReader.Value, infoEntity.PropertyType, CultureInfo.InvariantCulture));
                                                sPropName = "";
                                            }
                                            else
                                            {
                                                if (Debug) Console.WriteLine("\t\t" + sPropName + " does not exist for root level.");
                                            }
                                        }

                                        /* Check end of entry */
                                        if (jsonReader.TokenType.ToString() == "PropertyName")
                                            sPropName = jsonReader.Value.ToString();
                                    }
                                    /* Exit on end of notification list without reading the full file */
                                    if (string.Compare(jsonReader.Path, "Notification") == 0 && jsonReader.TokenType.ToString() == "EndArray")
                                    {
                                        // Reading stops at the end of the Notification array, so
                                        // root properties placed after the array in the file are
                                        // never read into root.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Closes the notification_list array opened before the files were read.
                swrtRpt.Write("]");
                // When the files produced no notification at all and root carries an ErrorCode,
                // the run fails with the root's message and string. The outer catch rethrows the
                // exception, and the report is left without its counts and closing brace.
                if (iAccepted == 0 && iRejected == 0)
                {
                    if (!String.IsNullOrWhiteSpace(root.ErrorCode))
                    {
                        throw new Exception("ErrorMessage [" + (string.IsNullOrWhiteSpace(root.ErrorMessage) ? "" : root.ErrorMessage) + "]" +
                                    " ErrorString [" + (string.IsNullOrWhiteSpace(root.ErrorString) ? "" : root.ErrorString) + "]");
                    }
                }

                // The counts are written as JSON strings. For example, 3 accepted and 1 rejected
                // in mode 0 give ,"nbrntfcreated": "3", "nbrntfrejected": "1", "mode": "0" before
                // the final brace.
                swrtRpt.Write(",\"nbrntfcreated\": \"{0}\", \"nbrntfrejected\": \"{1}\", \"mode\": \"{2}\"", iAccepted, iRejected, p_hashParams["STMTMODE"]);
                swrtRpt.Write("}");
            }
            catch (Exception e)
            {
                // A failure outside a single notification ends the run. An open transaction is
                // rolled back, the connection is closed, and a new exception carrying only the
                // original message is thrown, so the original type and stack trace are not passed
                // on.
                if (Debug) Console.WriteLine("RecordJob error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                if (connection != null && connection.State == 1)
                {
                    if (acc != 0) connection.RollbackTrans();
                    connection.Close();
                }
                throw new Exception(e.Message);
            }
            finally
            {
                // Both writers and the connection are closed whatever happened, and writers
                // already closed on the success path are null at this point.
                if (swrtRpt != null)
                {
                    swrtRpt.Close();
                    swrtRpt.Dispose();
                }
                if (swrtReq != null)
                {
                    swrtReq.Close();
                    swrtReq.Dispose();
                }
                if (connection != null && connection.State == 1)
                    connection.Close();
                // The request file is deleted unless Debug is set, in which case it stays in the
                // temp folder after the run.
                if (!Debug)
                {
                    if (File.Exists(reqFile)) File.Delete(reqFile);
                }
            }
        }
    }
}
