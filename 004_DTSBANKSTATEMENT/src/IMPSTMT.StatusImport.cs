/*
 * Imports payment status messages from one or more JSON files into the database and writes a JSON
 * report listing each message as created or rejected. Tokens are streamed with a JsonTextReader,
 * and each JSON property name is matched by reflection to a property of the header, remittance,
 * per-status count or transaction object. Each finished remittance and its children become SQL
 * lines in a temporary file. When a message ends, a transaction inserts the message to get IDMES,
 * then replays the file, substituting $$IDMES$$ and each remittance's $$IDRM$$. A failure inside
 * one message rolls back only that message and is reported as rejected; a failure outside a
 * message ends the whole run.
 */
using ADODB;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Newtonsoft.Json;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// p_hashParams must hold IDJOB, STMTMODE (a boxed int), STMTFORMAT and STMTOUTFILE. The
        /// report is written to p_strReportFile. Any exception that escapes the per-message handler
        /// is rethrown to the caller after an open transaction is rolled back and the connection is
        /// closed.
        /// </summary>
        private void m_RunJsonToDatabaseSts(Hashtable p_hashParams, string p_strReportFile)
        {
            // One connection and one command are shared by every message. Each message runs in its
            // own transaction on this connection.
            ADODB.Connection Conn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            // Holds the recordset returned when DsnFiType is 1, from which the generated IDMES and
            // IDRM values are read.
            ADODB.Recordset rs = null;
            // swRpt writes the JSON report. swReq writes the temporary SQL file for the message
            // currently being parsed and is set back to null whenever that file is closed.
            StreamWriter swRpt = null;
            StreamWriter swReq = null;

            // Accumulates the header fields of the current message. It is replaced by a fresh
            // instance after each committed or rejected message.
            MessageSts objEntryMessage = new MessageSts();
            // Receives root-level properties that lie outside any message. Its error fields are
            // only used when no message was imported at all.
            Root rtroot = new Root();
            // Per-status counts and transactions collected for the current remittance. Both lists
            // are emptied after that remittance's SQL is written, and again after a failure, so no
            // rows carry over to the next one.
            List<RemittanceNbrSts> listRmNbrs = new List<RemittanceNbrSts>();
            List<RemittanceTrnSts> listRmTrns = new List<RemittanceTrnSts>();

            // Placeholders passed as the out and ref arguments of ADODB Command.Execute, which
            // leaves those optional arguments unspecified.
            Object objNull = Type.Missing;
            Object objParams = Type.Missing;
            // Return value of BeginTrans. It is non-zero only while a message transaction is open,
            // so both catch blocks use it to decide whether a rollback is needed.
            int iTrans = 0;
            // Counts of committed and rejected messages across all files. Their sum also decides
            // whether a comma separator is written before the next report entry.
            int iNbrImptOK = 0;
            int iNbrImptKO = 0;
            // Index of the next expected Message[n] object. It is matched against reader.Path, for
            // example "Message[0]" and then "Message[1]", and is reset for each file because paths
            // start again at 0.
            int iMsgCount = 0;

            // Set to true once a message's closing EndObject has been reached. The per-message
            // catch reads on to the end of the message header only while this is still false.
            bool bHasError = false;

            // Temporary SQL file named after the job, for example IDJOB 42 gives "<temp
            // folder>42_request.out". It is overwritten for every message and deleted at the end
            // unless Debug is on.
            String strFileSts = System.IO.Path.GetTempPath() + p_hashParams["IDJOB"].ToString() + "_request.out";
          
            try
            {
                // Only modes 0, 1 and 2 are accepted. The mode is only echoed into the report
                // footer here, and the cast throws if STMTMODE is not a boxed int.
                if ((int)p_hashParams["STMTMODE"] != 0 && (int)p_hashParams["STMTMODE"] != 1 && (int)p_hashParams["STMTMODE"] != 2)
                    throw new Exception(String.Format("Import mode unknown [{0}]", p_hashParams["STMTMODE"]));

                // Creates or overwrites the report file. Everything written to it forms one JSON
                // object, opened with the message_list array below and closed after the footer.
                swRpt = new StreamWriter(p_strReportFile);

                // A client-side cursor is requested for every recordset the connection returns.
                // When DsnFiType is 1, the read-uncommitted isolation level is also requested.
                Conn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                if (DsnFiType == 1)
                    Conn.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted; // for SQL Server
                

                // -1 leaves the connection options unspecified. User and password are passed
                // empty, so any credentials must come from DsnFi.
                Conn.Open(DsnFi,"","",-1);
                cmd.ActiveConnection = Conn;

                // Starts the report object and its array. Each message adds one entry through
                // m_GenRpt, with commas inserted between entries.
                swRpt.Write("{\"message_list\": [");

                JsonSerializer serializer = new JsonSerializer();

                // For PAIN002, numbered files STMTOUTFILE.0, STMTOUTFILE.1 and so on are read
                // until the first missing number. For example, if .0 and .1 exist and .2 does not,
                // two files are read and a later .3 is ignored. If .0 is missing, no file is read
                // and the report lists no messages.
                List<string> files = new List<string>();
                //On boucle l'intégration des fichiers ayant l'extension (phase de transition de l'outil)
                if (string.Compare(p_hashParams["STMTFORMAT"].ToString(), "PAIN002") == 0)
                {
                    // Despite its name, this flag becomes true when a numbered file is missing,
                    // and that stops the search loop.
                    Boolean bFileExist = false;
                    int iFileExtNbr = 0;
                    while (bFileExist == false)
                    {
                        if (File.Exists(p_hashParams["STMTOUTFILE"].ToString() + "." + iFileExtNbr) == true)
                        {
                            files.Add(p_hashParams["STMTOUTFILE"].ToString() + "." + iFileExtNbr);
                        }
                        else bFileExist = true;
                        iFileExtNbr = iFileExtNbr + 1;
                    }
                }
                else
                {
                    // Any other format reads the single file named by STMTOUTFILE, with no suffix.
                    files.Add(p_hashParams["STMTOUTFILE"].ToString());
                }
                foreach(String file in files)
                { 
                    // Message indexes in JSON paths restart at 0 in each file, so the expected
                    // index must restart too.
                    iMsgCount = 0;

                    // File.Open with FileMode.Open throws if the file has vanished. That exception
                    // is outside the per-message try, so it ends the whole run through the outer
                    // catch.
                    using (FileStream fs = File.Open(file, FileMode.Open))
                    using (StreamReader sr = new StreamReader(fs))
                    using (JsonReader reader = new JsonTextReader(sr))
                    {
                        // Name of the last root-level property seen. The value token that follows
                        // it is assigned to the matching property of rtroot.
                        string curProp = "";

                        while (reader.Read())
                        {
                            // Start of Message[iMsgCount]. In practice only the first message of a
                            // file, or the message after a rejected one, is entered from here,
                            // because the inner loop below also consumes every later message until
                            // the Message array ends.
                            if ((String.Compare(reader.Path, "Message[" + iMsgCount + "]") == 0) && (reader.TokenType.ToString() == "StartObject"))
                            {
                                try
                                {
                                    // Advances the expected index so the next object start, for
                                    // example Message[1] after Message[0], is recognised as a new
                                    // message.
                                    iMsgCount = iMsgCount + 1;

                                    bHasError = false;
                                    // The temporary file is opened lazily here. It is reopened
                                    // after each commit and closed after each failure, which
                                    // leaves swReq null for the next message.
                                    if (swReq == null)
                                        swReq = new StreamWriter(strFileSts, false);

                                    string curMsgProp = "";

                                    // Reads the rest of this message and every following message
                                    // in the file. It stops only at the end of the Message array,
                                    // or when an exception moves control to the catch below.
                                    while (reader.Read())
                                    {
                                        // Another message starts inside the same loop. Only the
                                        // index is advanced, because header fields and the
                                        // temporary file were already reset when the previous
                                        // message ended.
                                        if ((String.Compare(reader.Path, "Message[" + iMsgCount + "]") == 0) && (reader.TokenType.ToString() == "StartObject"))
                                        {
                                            iMsgCount = iMsgCount + 1;
                                        }

                                        // The end of the Message array ends the message loop. The
                                        // outer loop then sees the same token and stops reading
                                        // the file.
                                        if ((string.Compare(reader.Path, "Message")) == 0 && (reader.TokenType.ToString() == "EndArray"))
                                        {
                                            //fin du fichier json on s'echappe de la boucle
                                            break;
                                        }


                                        //Header de message
                                        if (!string.IsNullOrEmpty(curMsgProp) && curMsgProp != "OriginalPaymentInformationAndStatus")
                                        {
                                            // The token after a property name supplies its value,
                                            // converted with the invariant culture to the
                                            // property's type. OriginalPaymentInformationAndStatus
                                            // is excluded here because its contents are parsed by
                                            // the nested loop below.
                                            PropertyInfo prop = objEntryMessage.GetType().GetProperty(curMsgProp);

                                            if (prop != null)
                                            {
                                                if (Debug) Console.WriteLine("\t\tMessage -> PropertyName :" + "[" + curMsgProp + "] " + "Value :" + "[" + reader.Value + "]");
                                                // The name is cleared only when it matched a
                                                // property. An unknown name stays pending until the
                                                // next property name replaces it.
                                                prop.SetValue(objEntryMessage, Convert.ChangeType(reader.Value, prop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                                curMsgProp = "";

                                            }
                                            else
                                            {
                                                if (Debug) Console.WriteLine("\t\t" + curMsgProp + " does not exist for Notification level.");
                                            }
                                        }
                                        // Remembers the property name so the next token can be
                                        // assigned to it.
                                        if (reader.TokenType.ToString() == "PropertyName") curMsgProp = reader.Value.ToString();

                                        //Original EndToEndIdentification
                                        if ((reader.TokenType.ToString() == "PropertyName")
                                                && (reader.Value.ToString() == "OriginalPaymentInformationAndStatus"))
                                        {
                                            //Le remittance information and status
                                            RemittanceSts remitStat = new RemittanceSts();

                                            // Pending remittance property name, filled and
                                            // consumed in the same way as the message header.
                                            string curRmProp = "";

                                            // Reads remittance objects one after another. After
                                            // each remittance's closing EndObject, the next token
                                            // is inspected, and an EndArray ends the remittance
                                            // list.
                                            while (reader.Read())
                                            {
                                                if (!string.IsNullOrEmpty(curRmProp))
                                                {
                                                    //Remittance Data
                                                    PropertyInfo rmprop = remitStat.GetType().GetProperty(curRmProp);

                                                    if (rmprop != null)
                                                    {
                                                        
                                                            if (Debug) Console.WriteLine("\t\tRemittance -> PropertyName :" + "[" + curRmProp + "] " + "Value :" + "[" + reader.Value + "]");
                                                            rmprop.SetValue(remitStat, Convert.ChangeType(reader.Value, rmprop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                                            curRmProp = "";
                                                        
                                                    }
                                                    else
                                                    {
                                                        if (Debug) Console.WriteLine("\t\t" + curRmProp + " does not exist for Entry level.");
                                                    }
                                                }
                                                if (reader.TokenType.ToString() == "PropertyName") curRmProp = reader.Value.ToString();

                                                if (reader.TokenType.ToString() == "PropertyName"
                                                    && reader.Value.ToString() == "NumberOfTransactionsPerStatus")
                                                {
                                                    // Each object in NumberOfTransactionsPerStatus
                                                    // becomes one RemittanceNbrSts. At every EndObject
                                                    // the item is queued in listRmNbrs and a fresh one
                                                    // is started.
                                                    RemittanceNbrSts remitNbr = new RemittanceNbrSts();

                                                    string curNbProp = "";

                                                    while (reader.Read())
                                                    {
                                                        // The assignment runs whenever curRmProp is
                                                        // non-empty, which is already the case once the
                                                        // NumberOfTransactionsPerStatus property name has
                                                        // been seen.
                                                        if (!string.IsNullOrEmpty(curRmProp))
                                                        {
                                                            //Data nbr
                                                            PropertyInfo rmprop = remitNbr.GetType().GetProperty(curNbProp);

                                                            if (rmprop != null)
                                                            {
                                                                if (Debug) Console.WriteLine("\t\tNumberOfTransactionsPerStatus -> PropertyName :" + "[" + curNbProp + "] " + "Value :" + "[" + reader.Value + "]");
                                                                rmprop.SetValue(remitNbr, Convert.ChangeType(reader.Value, rmprop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                                                curNbProp = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug) Console.WriteLine("\t\t" + curNbProp + " does not exist for Interest level.");
                                                            }
                                                        }
                                                        if (reader.TokenType.ToString() == "PropertyName") curNbProp = reader.Value.ToString();

                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            if (Debug) Console.WriteLine("EndObject NumberOfTransactionsPerStatus");
                                                            // The item is queued, then one extra token is read.
                                                            // If that token is EndArray, the count list is
                                                            // finished and parsing returns to the remittance
                                                            // level.
                                                            listRmNbrs.Add(remitNbr);

                                                            remitNbr = null;
                                                            remitNbr = new RemittanceNbrSts();

                                                            //remittance data
                                                            reader.Read();

                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                //fin du fichier json on s'echappe de la boucle
                                                                break;
                                                            }
                                                        }

                                                    }

                                                }

                                                if (reader.TokenType.ToString() == "PropertyName"
                                                    && reader.Value.ToString() == "TransactionInformationAndStatus")
                                                {
                                                    // Each object in TransactionInformationAndStatus
                                                    // becomes one RemittanceTrnSts, collected in
                                                    // listRmTrns with the same EndObject and EndArray
                                                    // handling as the status counts.
                                                    RemittanceTrnSts remitTrn = new RemittanceTrnSts();

                                                    string curTrProp = "";

                                                    while (reader.Read())
                                                    {
                                                        // As in the count loop, the assignment depends on
                                                        // curRmProp, which is non-empty once the
                                                        // TransactionInformationAndStatus property name has
                                                        // been seen.
                                                        if (!string.IsNullOrEmpty(curRmProp))
                                                        {
                                                            //Data txs
                                                            PropertyInfo rmprop = remitTrn.GetType().GetProperty(curTrProp);

                                                            if (rmprop != null)
                                                            {
                                                                if (Debug) Console.WriteLine("\t\tTransactionInformationAndStatus -> PropertyName :" + "[" + curTrProp + "] " + "Value :" + "[" + reader.Value + "]");
                                                                rmprop.SetValue(remitTrn, Convert.ChangeType(reader.Value, rmprop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                                                curTrProp = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug) Console.WriteLine("\t\t" + curTrProp + " does not exist for Charges level.");
                                                            }
                                                        }
                                                        if (reader.TokenType.ToString() == "PropertyName") curTrProp = reader.Value.ToString();

                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            if (Debug) Console.WriteLine("EndObject TransactionInformationAndStatus");
                                                            // Queues the finished transaction and starts a new
                                                            // one. The token after it is read so a closing
                                                            // EndArray can end this list.
                                                            listRmTrns.Add(remitTrn);

                                                            remitTrn = null;
                                                            remitTrn = new RemittanceTrnSts();

                                                            //fin data
                                                            reader.Read();

                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                //fin du fichier json on s'echappe de la boucle
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }


                                                //ecriture de la requete
                                                if (reader.TokenType.ToString() == "EndObject")
                                                {
                                                    // MsgNbrEntry counts the remittances written for
                                                    // this message. For example, a message with three
                                                    // remittance objects ends with MsgNbrEntry at 3.
                                                    objEntryMessage.MsgNbrEntry = objEntryMessage.MsgNbrEntry + 1;
                                                    //Fin appel
                                                    if (Debug) Console.WriteLine("EndObject OriginalPaymentInformationAndStatus");

                                                    // The remittance insert is written first, then its
                                                    // count rows, then its transaction rows. The replay
                                                    // below depends on this order, because a child line
                                                    // gets the IDRM of the most recent remittance line,
                                                    // and it reads the file line by line, so each
                                                    // statement must end on its own line.
                                                    swReq.Write(m_GetSqlForRemittanceSts(remitStat));

                                                    foreach (RemittanceNbrSts entryDt in listRmNbrs)
                                                    {
                                                        swReq.Write(m_GetSqlForRemittanceNbrSts(entryDt));
                                                    }

                                                    // The lists are emptied so the next remittance in
                                                    // the same message starts with no children.
                                                    listRmNbrs.Clear();

                                                    foreach (RemittanceTrnSts entryTr in listRmTrns)
                                                    {
                                                        swReq.Write(m_GetSqlForRemittanceTrnSts(entryTr));
                                                    }

                                                    listRmTrns.Clear();

                                                    remitStat = null;
                                                    remitStat = new RemittanceSts();

                                                    // Looks one token past the remittance. An EndArray
                                                    // means OriginalPaymentInformationAndStatus has no
                                                    // more remittances, so its loop ends.
                                                    reader.Read();
                                                    if (reader.TokenType.ToString() == "EndArray")
                                                    {
                                                        //fin du fichier json on s'echappe de la boucle
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // An EndObject reaching this level is treated as the end
                                        // of the message. All of the message's database work
                                        // happens here in one transaction.
                                        if (reader.TokenType.ToString() == "EndObject")
                                        {
                                            // From here on the message is fully parsed. If an
                                            // exception follows, the catch must not read more
                                            // tokens as this message's header.
                                            bHasError = true;

                                            int iId = 0;

                                            if (Debug) Console.WriteLine("EndObject Message");
                                            // Closing the writer flushes the temporary file so it
                                            // can be reopened for reading. Nulling it makes the
                                            // later cleanup skip it.
                                            if (swReq != null)
                                            {
                                                swReq.Close();
                                                swReq.Dispose();
                                                swReq = null;
                                            }

                                            // The calls below, including both BIC checks, run
                                            // inside the transaction. A throw from any of them
                                            // lets the catch roll back everything written through
                                            // cmd for this message.
                                            iTrans = Conn.BeginTrans();

                                            //ERR ON
                                            m_ErrorMsg(ref cmd, objEntryMessage);

                                            //managed reference missing
                                            m_ManageReferentialSts(objEntryMessage.MessageBIC, ref cmd);

                                            //do nothing if bic is not correct
                                            if (string.IsNullOrWhiteSpace(objEntryMessage.MessageBIC)) throw new Exception("BIC bank empty");
                                            // The BIC must be 8 or 11 characters. For example, a
                                            // 10-character BIC throws here, and the message is
                                            // rolled back and reported as rejected.
                                            if ( (objEntryMessage.MessageBIC.Length != 11) && (objEntryMessage.MessageBIC.Length != 8)) throw new Exception("BIC bank inccorect");


                                            if (DsnFiType == 1)
                                            {
                                                // When DsnFiType is 1, the generated message id is
                                                // read from the IDMES column of the recordset the
                                                // insert returns.
                                                cmd.CommandText = m_GetSqlForMsg(objEntryMessage, ref cmd, p_hashParams["STMTFORMAT"].ToString());
                                                objParams = Type.Missing;
                                                rs = cmd.Execute(out objNull, ref objParams, -1);

                                                //on recupere identifiant
                                                iId = rs.Fields["IDMES"].Value;
                                            }
                                            else
                                            {
                                                // Otherwise the id comes back through an output
                                                // parameter named IDMES. Option 128 tells ADO the
                                                // command returns no records.
                                                cmd.CommandText = m_GetSqlForMsg(objEntryMessage, ref cmd, p_hashParams["STMTFORMAT"].ToString());

                                                //on crée un output parametre
                                                cmd.Parameters.Append(cmd.CreateParameter("IDMES", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamOutput));
                                                objParams = Type.Missing;
                                                cmd.Execute(out objNull, ref objParams, 128);

                                                // The IDMES output parameter is deleted right after
                                                // use, from the last to the first, so it is not sent
                                                // with the statements replayed below.
                                                iId = cmd.Parameters["IDMES"].Value;
                                            }

                                            //clean parameters
                                            for (int i = cmd.Parameters.Count - 1; i >= 0; i--)
                                                cmd.Parameters.Delete(i);

                                            //Write others tables related
                                            using (StreamReader srReq = new StreamReader(strFileSts))
                                            {
                                                // iIdEniry holds the id of the latest remittance
                                                // inserted. The two builders collect child
                                                // statements so each kind runs as a single batched
                                                // block.
                                                int iIdEniry = 0;
                                                StringBuilder strEntryNb = new StringBuilder(2048);
                                                StringBuilder strEntryTr = new StringBuilder(2048);

                                                while (!srReq.EndOfStream)
                                                {
                                                    string strReqLine = srReq.ReadLine();

                                                    // Before a new remittance line runs, the children
                                                    // queued for the previous remittance are sent. Their
                                                    // $$IDRM$$ was already replaced when they were
                                                    // queued.
                                                    if (strReqLine.StartsWith("INSERT INTO DTSACCTSTATUS_REMITTANCE "))
                                                    {
                                                        //on flush certains inserts

                                                        if (strEntryNb.Length > 0)
                                                        {
                                                            // Statements are wrapped in one block. For example,
                                                            // queued lines A and B are sent as
                                                            // "BEGIN\r\nA;B;\r\nEND;".
                                                            cmd.CommandText = "BEGIN\r\n" + strEntryNb.ToString() + "\r\nEND;"; ;
                                                            objParams = Type.Missing;
                                                            cmd.Execute(out objNull, ref objParams, 128);
                                                            strEntryNb.Clear();
                                                        }

                                                        if (strEntryTr.Length > 0)
                                                        {
                                                            cmd.CommandText = "BEGIN\r\n" + strEntryTr.ToString() + "\r\nEND;"; ;
                                                            objParams = Type.Missing;
                                                            cmd.Execute(out objNull, ref objParams, 128);
                                                            strEntryTr.Clear();
                                                        }

                                                        //on récupère la valeur de l'identifiant crée pour le mesage (cf. Execute)
                                                        if (DsnFiType == 1)
                                                        {
                                                            // The remittance statement gets the message id in
                                                            // place of $$IDMES$$, and its own generated id is
                                                            // read from the IDRM column.
                                                            cmd.CommandText = strReqLine.Replace("$$IDMES$$", iId.ToString());
                                                            objParams = Type.Missing;
                                                            rs = cmd.Execute(out objNull, ref objParams, -1);

                                                            //on recupere identifiant
                                                            iIdEniry = rs.Fields["IDRM"].Value;

                                                            rs.Close();
                                                            rs = null;
                                                        }
                                                        else
                                                        {
                                                            // Same as above, but the remittance id is returned
                                                            // through an IDRM output parameter. That parameter
                                                            // is deleted before the next statement.
                                                            cmd.CommandText = strReqLine.Replace("$$IDMES$$", iId.ToString());

                                                            //on crée un output parametre
                                                            cmd.Parameters.Append(cmd.CreateParameter("IDRM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamOutput));
                                                            objParams = Type.Missing;
                                                            cmd.Execute(out objNull, ref objParams, 128);

                                                            iIdEniry = cmd.Parameters["IDRM"].Value;
                                                        }
                                                        //clean parameters
                                                        for (int i = cmd.Parameters.Count - 1; i >= 0; i--)
                                                            cmd.Parameters.Delete(i);
                                                    }
                                                    else
                                                    {
                                                        // Child lines take the current remittance id when
                                                        // they are queued. Lines naming neither child table
                                                        // are neither queued nor run.
                                                        if (strReqLine.Contains("DTSACCTSTATUS_REM_NBSTATUS"))
                                                        {
                                                            strEntryNb.Append(strReqLine.Replace("$$IDRM$$", iIdEniry.ToString()));
                                                            strEntryNb.Append(";");

                                                        }
                                                        else if (strReqLine.Contains("DTSACCTSTATUS_TRANSACTIONS"))
                                                        {
                                                            strEntryTr.Append(strReqLine.Replace("$$IDRM$$", iIdEniry.ToString()));
                                                            strEntryTr.Append(";");
                                                        }

                                                        // The final queued blocks are sent when the last
                                                        // line is a child line. If the last line is a
                                                        // remittance line, there is nothing left, because
                                                        // the queues were flushed before it ran.
                                                        if (srReq.EndOfStream)
                                                        {
                                                            //on flush les derniers inserts
                                                            if (strEntryNb.Length > 0)
                                                            {
                                                                cmd.CommandText = "BEGIN\r\n" + strEntryNb.ToString() + "\r\nEND;"; ;
                                                                objParams = Type.Missing;
                                                                cmd.Execute(out objNull, ref objParams, 128);
                                                                strEntryNb.Clear();
                                                            }

                                                            if (strEntryTr.Length > 0)
                                                            {
                                                                cmd.CommandText = "BEGIN\r\n" + strEntryTr.ToString() + "\r\nEND;"; ;
                                                                objParams = Type.Missing;
                                                                cmd.Execute(out objNull, ref objParams, 128);
                                                                strEntryTr.Clear();
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            //END MSG
                                            Conn.CommitTrans();
                                            // The transaction is committed, so the catch no longer
                                            // has anything to roll back.
                                            iTrans = 0;

                                            // A comma goes before every report entry except the
                                            // first, whether that earlier entry was committed or
                                            // rejected.
                                            if (iNbrImptOK > 0 || iNbrImptKO > 0) swRpt.Write(",");
                                            iNbrImptOK = iNbrImptOK + 1;

                                            //Affiche
                                            m_GenRpt(swRpt, objEntryMessage, null);

                                            //On reinitial le fichier json
                                            swReq = new StreamWriter(strFileSts, false);

                                            //On réinialise l'objet
                                            objEntryMessage = null;
                                            // A fresh header object is started for the next
                                            // message. The temporary file was reopened empty just
                                            // above.
                                            objEntryMessage = new MessageSts();
                                        }
                                    }
                                }
                                catch (Exception exi)
                                {
                                    // The JSON path where the failure happened is kept for the
                                    // report entry.
                                    string recoveryPath = (reader.Path != null) ? reader.Path : "";

                                    // Skips nested content until the reader is at most three
                                    // levels deep. This leaves it outside the remittance
                                    // structures before any further reading.
                                    while (reader.Depth > 3)
                                    {
                                        reader.Skip();
                                        reader.Read();
                                    }

                                    // The failure happened before the message ended, so its
                                    // remaining header tokens are read up to the next EndObject.
                                    // This lets the report identify the rejected message.
                                    if (bHasError == false)
                                    {
                                        //le Message seul j'accepte pas la suite

                                        string curMsgProp = "";

                                        while (reader.Read())
                                        {
                                            //Header de message
                                            if (!string.IsNullOrEmpty(curMsgProp))
                                            {
                                                // Same name-then-value assignment as the header
                                                // loop, this time including every property name.
                                                PropertyInfo prop = objEntryMessage.GetType().GetProperty(curMsgProp);

                                                if (prop != null)
                                                {
                                                    if (Debug) Console.WriteLine("\t\tMessage -> PropertyName :" + "[" + curMsgProp + "] " + "Value :" + "[" + reader.Value + "]");
                                                    prop.SetValue(objEntryMessage, Convert.ChangeType(reader.Value, prop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                                    curMsgProp = "";

                                                }
                                                else
                                                {
                                                    if (Debug) Console.WriteLine("\t\t" + curMsgProp + " does not exist for Notification level.");
                                                }
                                            }
                                            if (reader.TokenType.ToString() == "PropertyName") curMsgProp = reader.Value.ToString();

                                            if (reader.TokenType.ToString() == "EndObject")
                                            {
                                                break;
                                            }
                                        }
                                   }
                                    
                                    // Rejected entries use the same comma rule as committed ones
                                    // and carry the path and error text. Control then returns to
                                    // the outer token loop, which resumes at the next Message[n]
                                    // because iMsgCount already points past this one.
                                    if (iNbrImptOK > 0 || iNbrImptKO > 0) swRpt.Write(",");
                                    //err
                                    iNbrImptKO = iNbrImptKO + 1;

                                    //Affiche
                                    m_GenRpt(swRpt, objEntryMessage, "[" + recoveryPath + "] [" + exi.Message + "]");

                                    //Reinit the tls objects for the next one
                                    objEntryMessage = null;
                                    // Header and child lists are reset so nothing from the
                                    // rejected message leaks into the next one.
                                    objEntryMessage = new MessageSts();
                                    listRmNbrs.Clear();
                                    listRmTrns.Clear();

                                    //rollback the transaction if necessary
                                    if (iTrans != 0)
                                    {
                                        // Rolls back only when BeginTrans was reached for this
                                        // message, which is when iTrans is non-zero.
                                        Conn.RollbackTrans();
                                        iTrans = 0;
                                    }

                                    // clean cmd args
                                    for (int i = cmd.Parameters.Count - 1; i >= 0; i--)
                                        cmd.Parameters.Delete(i);

                                    // The temporary writer is closed and nulled. The next message
                                    // then opens a new, empty file through the lazy creation at
                                    // the start of its loop.
                                    if (swReq != null)
                                    {
                                        swReq.Close();
                                        swReq.Dispose();
                                        swReq = null;
                                    }
                                }
                            }
                            else
                            {
                                // Tokens outside any message fill rtroot using the same
                                // pending-name pattern. Root properties placed after the Message
                                // array are never read, because reading stops at its end.
                                if (!string.IsNullOrEmpty(curProp))
                                {
                                    PropertyInfo prop = rtroot.GetType().GetProperty(curProp);

                                    if (prop != null)
                                    {
                                        if (Debug) Console.WriteLine("\t\troot -> PropertyName :" + "[" + curProp + "] " + "Value :" + "[" + reader.Value + "]");
                                        prop.SetValue(rtroot, Convert.ChangeType(reader.Value, prop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                        curProp = "";

                                    }
                                    else
                                    {
                                        if (Debug) Console.WriteLine("\t\t" + curProp + " does not exist for root level.");
                                    }
                                }

                                // Remembers the root-level property name so the next token can be
                                // assigned to it.
                                if (reader.TokenType.ToString() == "PropertyName") curProp = reader.Value.ToString();

                            }

                            // The end of the Message array finishes this file. The next file in
                            // the list is then opened.
                            if ((string.Compare(reader.Path, "Message")) == 0 && (reader.TokenType.ToString() == "EndArray"))
                            {
                                //fin du fichier json on s'echappe de la boucle
                                break;
                            }
                        }
                    }
                }

                //end all
                swRpt.Write("]");

                // If no message was committed or rejected in any file and the root carried an
                // ErrorCode, the run fails with the root error texts. The report footer is then
                // never written.
                if (iNbrImptOK == 0 && iNbrImptKO == 0)
                {
                    if (!string.IsNullOrWhiteSpace(rtroot.ErrorCode))
                    {
                        throw new Exception("ErrorMessage [" + (string.IsNullOrWhiteSpace(rtroot.ErrorMessage) ? "" : rtroot.ErrorMessage) + "]" +
                            " ErrorString [" + ((string.IsNullOrWhiteSpace(rtroot.ErrorString)) ? "" : rtroot.ErrorString) + "]");
                    }
                }

                // Footer with both counts and the import mode. For example, 3 committed and 1
                // rejected in mode 1 gives "3", "1" and "1".
                swRpt.Write(",\"nbrmessagecreated\": \"{0}\", \"nbrmessagerejected\": \"{1}\", \"mode\": \"{2}\"", iNbrImptOK, iNbrImptKO, p_hashParams["STMTMODE"]);

                // Closes the report object opened before the message_list array.
                swRpt.Write("}");
            }
            catch (Exception ex)
            {
                // Handles failures outside a single message, such as opening files or the
                // connection. The stack trace is printed only in Debug mode.
                if (Debug) Console.WriteLine("RecordJob error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                // Rolls back any open transaction and closes the connection. A new exception
                // carrying only the original message text is then thrown.
                if (Conn != null && Conn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    if (iTrans != 0) Conn.RollbackTrans();
                    Conn.Close();
                }
                throw new Exception(ex.Message);
            }
            finally
            {

                // The report writer is closed on every path, so a failed run leaves a partial
                // report file behind.
                if (swRpt != null)
                {
                    swRpt.Close();
                    swRpt.Dispose();
                }

                if (swReq != null)
                {
                    swReq.Close();
                    swReq.Dispose();
                }

                // The connection is closed here if the outer catch has not already closed it.
                if (Conn != null && Conn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    Conn.Close();

                // The temporary SQL file is left in place when Debug is on.
                if (!Debug)
                {
                    if (File.Exists(strFileSts)) File.Delete(strFileSts);
                }
            }
        }
    }
}
