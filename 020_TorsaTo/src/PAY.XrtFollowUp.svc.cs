/*
 * Answers a follow-up request for payment transactions. After a permission check it works out a
 * job-level state, then for each requested transaction walks a fixed chain of status lookups
 * across up to three ADO connections and returns the first status found, with labels in five
 * languages. The main connection comes from the logged user. Two more connection strings are
 * fetched from a remote data-link registry only when the widget's transport workgroup is set; the
 * stages that use them are skipped otherwise. Each command object is reused: parameters are
 * appended, the query runs, and the parameters are removed before the next query. Any exception
 * ends processing with error number 2, and every opened connection is closed on every exit path.
 */
using DevTrends.WCFDataAnnotations;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.Web;
using System.Data;
using Microsoft.VisualBasic;
using GardeDor;


namespace TorsaTo
{
	public partial class PAY : IPAY
    {

        /// <summary>
        /// Service operation that builds a FollowTrnInXrtSolutionsRep for the job and transactions
        /// in p_oDataReq. The reply echoes idjob and, for each transaction, reftrn, cptetrn and
        /// amounttrn. It then adds a statustrn chosen by the first lookup that matches, and an
        /// optional afstate. Errors are reported in error.number rather than thrown: the permission
        /// constant when the right is denied, 1 for an unknown job, 2 for any exception. The
        /// transactions list is created only once the job checks pass, so it is not assigned here
        /// when the right is denied or the job is unknown.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PAY.FollowTrnInXrtSolutionsRep FollowTrnInXrtSolutions(PAY.FollowTrnInXrtSolutionsReq p_oDataReq)
        {
            // Trace output goes to the console only when the Debug flag is on. The message is
            // fixed text and carries no request data.
            if (Debug) Console.WriteLine("FollowTrnInRaldevioSolutions method has been called");
            // The reply and its error object exist before any check, so every return path can fill
            // error.number and error.description on the same object. That includes the early
            // permission return and the catch block.
            FollowTrnInXrtSolutionsRep l_oRep = new FollowTrnInXrtSolutionsRep();
            l_oRep.error = new Erreur();
            // idjob is echoed before any work so the caller can match the reply to its request
            // even when processing fails.
            l_oRep.idjob = p_oDataReq.idjob;
            // Three connection/command pairs. The first targets the logged user's own database and
            // is always opened. The second and third are opened only when the remote registry
            // supplied the BCP and PDS connection strings. Every query on the second or third pair
            // sits behind the same non-empty path test, so an unopened pair is never executed.
            ADODB.Connection l_oDBCnx1 = new ADODB.Connection();
            ADODB.Command l_oCmd1 = new ADODB.Command();
            ADODB.Connection l_oDBCnx2 = new ADODB.Connection();
            ADODB.Command l_oCmd2 = new ADODB.Command();
            ADODB.Connection l_oDBCnx3 = new ADODB.Connection();
            ADODB.Command l_oCmd3 = new ADODB.Command();
            // One recordset variable is shared by every query. Each block closes it and sets it to
            // null once it has read its row, before the next Execute assigns a new one.
            ADODB.Recordset l_oRst = new ADODB.Recordset();
            // Type.Missing is the standard placeholder for an optional COM argument. The variable
            // is passed as the out argument of every Execute call in this method.
            object l_oRecordsAffected = Type.Missing;
            // Table hint spliced after every table name in the SQL below. It stays empty for
            // engines whose DBMS Name does not start with Microsoft, so the same query text stays
            // valid there. For Microsoft engines each FROM entry reads like 'DTSPAYJOB WITH
            // (NOLOCK)', so these reads do not wait on locks and may see uncommitted rows.
            string l_strWithNoLock = "";
            // Set when the job row's JOBSTATUS is 3 or 13. It takes priority over everything else
            // in the loop: every transaction then gets the TKERROR status. The batch lookup that
            // could set l_blnGenFileEvent is also skipped.
            bool l_blnNoTransmitWait = false;
            // Set when no batch is linked to any original file of the job. An unknown job sets
            // error 1 and skips the loop, so only a known job lets this flag affect the reply,
            // where it makes every transaction report PAYINPROGRESS without reading any status
            // table.
            bool l_blnGenFileEvent = false;

            try
            {
                // Rights are checked before any connection is opened. The right id is cast to the
                // UMAPI function enum. On refusal the reply returns at once, and the finally block
                // finds every connection not open, so it closes nothing.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MASS_FOLLOWJOB_))
                {
                    // The error number is the right constant itself, so callers can tell which
                    // right was missing. The description comes from the shared permission message.
                    l_oRep.error.number = PAY._RIGHT_MASS_FOLLOWJOB_;
                    l_oRep.error.description = PAY._PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }


                // Both paths stay empty unless the widget entry for the current web workgroup
                // names a transport workgroup. An empty path later disables the BCP or PDS stages
                // for every transaction.
                string l_strDCBOPath = "";
                string l_strDCAFPath = "";

                // m_dicWidgetInfo is read with m_strWebWorkgroup as the key. Only a non-null,
                // non-empty TransportWorkgroup triggers the remote lookup.
                if (!string.IsNullOrEmpty(m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup))
                {
                    // A remote session is obtained from CDComXDLO and closed right after both
                    // connection strings are read, so it is not held while the queries run.
                    remoteclient.CDComXDLO l_oDomXDLO = new remoteclient.CDComXDLO();
                    remoteclient.IXDLOCOM l_oXDLO = l_oDomXDLO.GetRemoteXDLO();
                    // The transport workgroup's data-link group is found by name. Its BCP link
                    // supplies the connection string for the second connection, and on the next
                    // line its PDS link supplies the one for the third. The group is looked up
                    // again for each link rather than reused.
                    l_strDCBOPath = l_oXDLO.GetDLGroups().Find(m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup).GetDataLinks().Find("BCP").GetConnStrDBO();
                    l_strDCAFPath = l_oXDLO.GetDLGroups().Find(m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup).GetDataLinks().Find("PDS").GetConnStrDBO();
                    l_oXDLO.CloseSession();
                }

                //Ouverture base de données
                l_oDBCnx1.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                // The main database is opened just above from the logged user's ActiveConnection
                // string, with -1 as the options argument. The DBMS Name provider property is
                // compared case-insensitively, with a null culture meaning the current culture. So
                // both 'Microsoft SQL Server' and 'MICROSOFT SQL SERVER' enable the hint.
                if (l_oDBCnx1.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    l_strWithNoLock = "WITH (NOLOCK)";
                }
                // Binding l_oCmd1 to the main connection makes it usable for the job checks, the
                // local AF and payment stages, and the afstate lookup, all of which run on the
                // main database.
                l_oCmd1.ActiveConnection = l_oDBCnx1;

                // The second connection is opened only when a BCP string exists; it serves only
                // the communication-history query.
                if (l_strDCBOPath != "")
                {
                    l_oDBCnx2.Open(l_strDCBOPath, "", "", -1);
                    l_oCmd2.ActiveConnection = l_oDBCnx2;
                }

                // The third connection is opened only when a PDS string exists; it serves the two
                // PDS history queries.
                if (l_strDCAFPath != "")
                {
                    l_oDBCnx3.Open(l_strDCAFPath, "", "", -1);
                    l_oCmd3.ActiveConnection = l_oDBCnx3;
                }

                //Controle éxistance IDJOB
                if (p_oDataReq.idjob != "00000000-0000-0000-0000-000000000000")
                {
                    // Job-level checks run only when idjob differs from the literal tested just
                    // above. Otherwise both flags stay false and error stays untouched, so every
                    // transaction goes through the full lookup chain. The single '?' is bound
                    // positionally to the IDJOB parameter appended next.
                    l_oCmd1.CommandText = "SELECT JOBSTATUS FROM DTSPAYJOB " + l_strWithNoLock + " WHERE DTSPAYJOB.IDJOB = ?";
                    // IDJOB is bound as a fixed-length adChar of size 50, the same shape used for
                    // every IDJOB parameter below.
                    l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                    l_oRst = l_oCmd1.Execute(out l_oRecordsAffected);
                    // Removing the parameter by name leaves l_oCmd1 with an empty collection. The
                    // next query relies on this, since its placeholders are matched by position
                    // against whatever parameters are present.
                    l_oCmd1.Parameters.Delete("IDJOB");

                    if (!l_oRst.EOF)
                    {
                        // Only the first row is read; any further rows for the same id are
                        // ignored.
                        int l_intJobStatus = (int)l_oRst["JOBSTATUS"];
                        // Statuses 3 and 13 mark the job for the TKERROR reply. Every other status
                        // leaves the flag false and lets the batch check run.
                        if (l_intJobStatus == 3 || l_intJobStatus == 13)
                        {
                            l_blnNoTransmitWait = true;
                        }
                    }
                    else
                    {
                        // An unknown job sets error 1. The check before the loop then skips all
                        // transaction work, so the reply carries only idjob and this error.
                        l_oRep.error.number = 1;
                        l_oRep.error.description = "IDJOB [" + p_oDataReq.idjob + "] IS UNKNOWN.";
                    }
                    // Closed and nulled whether or not a row was found, before the batch query
                    // reuses the variable.
                    l_oRst.Close();
                    l_oRst = null;
                    //Si le job n'est pas abandonné
                    if (!l_blnNoTransmitWait)
                    {
                        // Runs whenever the job status was not 3 or 13, including when the job was
                        // unknown. It looks for any batch attached to any original file of the
                        // job, with the hint spliced after both tables of the comma join.
                        l_oCmd1.CommandText = "SELECT DTSPAYBATCH.IDBATCH FROM DTSPAYORIFILE " + l_strWithNoLock + ",DTSPAYBATCH " + l_strWithNoLock + " WHERE DTSPAYORIFILE.IDFILE = DTSPAYBATCH.IDFILE AND DTSPAYORIFILE.IDJOB = ?";
                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                        l_oRst = l_oCmd1.Execute(out l_oRecordsAffected);
                        l_oCmd1.Parameters.Delete("IDJOB");

                        // No batch at all means every transaction will report PAYINPROGRESS. The
                        // entry for the logged user's workgroup in ShutdownPayEventTask1 is also
                        // signalled.
                        if (l_oRst.EOF)
                        {
                            l_blnGenFileEvent = true;
                            // The dictionary may be null or lack the logged user's workgroup; both
                            // cases skip the signal without error. When present, Set() runs once
                            // per request, before any transaction is processed.
                            if (ShutdownPayEventTask1 != null && ShutdownPayEventTask1.ContainsKey(m_oLoggedUser.Workgroup))
                            {
                                ShutdownPayEventTask1[m_oLoggedUser.Workgroup].Set();
                            }
                        }
                        l_oRst.Close();
                        l_oRst = null;
                    }
                }
                // Transactions are built only when no error was recorded, so the unknown-job error
                // 1 stops here. Any exception inside the loop jumps to the catch, leaving the
                // transactions added so far in the reply.
                if (l_oRep.error.number == 0)
                {
                    // The list is created before the loop, so an empty request list yields an
                    // empty, non-null transactions list.
                    l_oRep.transactions = new List<PAY.TransactionRep>();
                    // Transactions are processed one at a time in request order. Each reply item
                    // is added at the end of its iteration, so output order matches input order
                    // unless an exception stops the loop.
                    for (int i = 0; i < p_oDataReq.transactions.Count; i++)
                    {
                        // reftrn, cptetrn and amounttrn are echoed unchanged so each reply item
                        // identifies its request item. The lookups below use cptetrn without its
                        // first four characters.
                        TransactionRep l_oTrnRep = new TransactionRep();
                        l_oTrnRep.reftrn = p_oDataReq.transactions[i].reftrn;
                        l_oTrnRep.cptetrn = p_oDataReq.transactions[i].cptetrn;
                        l_oTrnRep.amounttrn = p_oDataReq.transactions[i].amounttrn;

                        // Status precedence is: the job-level TKERROR flag, then the job-level
                        // PAYINPROGRESS flag, then the per-transaction chain. Only the chain reads
                        // any status table for the individual transaction.
                        if (l_blnNoTransmitWait)
                        {
                            // TKERROR gets an id, a label and an addinfo naming the job. No date
                            // is set because no status table was read.
                            l_oTrnRep.statustrn = new StatusTrnRep();
                            l_oTrnRep.statustrn.id = "TKERROR";
                            l_oTrnRep.statustrn.label = new LocData();
                            // Each label is fetched from the resource manager for the culture
                            // stored under the language key, then passed through
                            // JavaScriptStringEncode. That escapes quotes, backslashes and control
                            // characters without adding surrounding quotes. The same five keys fr,
                            // es, en, pt and it are used for every LocData built in this method.
                            l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_SHORT", m_dicCultureInfo["fr"]));
                            l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_SHORT", m_dicCultureInfo["es"]));
                            l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_SHORT", m_dicCultureInfo["en"]));
                            l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_SHORT", m_dicCultureInfo["pt"]));
                            l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_SHORT", m_dicCultureInfo["it"]));
                            l_oTrnRep.statustrn.addinfo = new LocData();
                            // The long text and the job id are concatenated before encoding, so
                            // the id is escaped too. For a long text 'T' and an idjob 'J1' the
                            // value is 'T[J1]'.
                            l_oTrnRep.statustrn.addinfo.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_LONG", m_dicCultureInfo["fr"]) + "[" + p_oDataReq.idjob + "]");
                            l_oTrnRep.statustrn.addinfo.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_LONG", m_dicCultureInfo["es"]) + "[" + p_oDataReq.idjob + "]");
                            l_oTrnRep.statustrn.addinfo.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_LONG", m_dicCultureInfo["en"]) + "[" + p_oDataReq.idjob + "]");
                            l_oTrnRep.statustrn.addinfo.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_LONG", m_dicCultureInfo["pt"]) + "[" + p_oDataReq.idjob + "]");
                            l_oTrnRep.statustrn.addinfo.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_TKERROR_LONG", m_dicCultureInfo["it"]) + "[" + p_oDataReq.idjob + "]");

                        }
                        else if (l_blnGenFileEvent)
                        {
                            // This status carries only an id and a label: no date and no addinfo.
                            l_oTrnRep.statustrn = new StatusTrnRep();
                            l_oTrnRep.statustrn.id = "PAYINPROGRESS";
                            l_oTrnRep.statustrn.label = new LocData();
                            l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["fr"]));
                            l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["es"]));
                            l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["en"]));
                            l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["pt"]));
                            l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["it"]));
                        }
                        else
                        {

                            // Per-transaction chain, in order: communication history on the BCP
                            // connection, then PDS reject history and PDS status history on the
                            // PDS connection. After that, on the main connection: the AF file
                            // tree, payment control errors, generated files, and finally a default
                            // PAYINPROGRESS. Each stage sets its own flag only when its query
                            // returns a row, and the next stage runs only while that flag is
                            // false. So the first source with a row decides the status.
                            bool l_blnCommOk = false;
                            if (l_strDCBOPath != "")
                            {
                                //Status com 
                                l_oCmd2.CommandText = "SELECT (SELECT MAX(STATUS_CODE) FROM HST_STATUS WHERE HST_STATUS.REF_RQST = HST_HST.REQUETE) AS TYPEH,HST_HST.DATEH FROM HST_HST " + l_strWithNoLock + ",VFS_FILE " + l_strWithNoLock + " WHERE VFS_FILE.REF_RQST = HST_HST.REQUETE AND HST_HST.DATEH = (SELECT MAX(HTAB.DATEH) FROM HST_HST HTAB " + l_strWithNoLock + " WHERE HTAB.REQUETE = HST_HST.REQUETE) AND EXISTS(SELECT FILE_ID FROM BANKFILECP " + l_strWithNoLock + " WHERE BANKFILECP.FILE_ID = VFS_FILE.ID_FILE AND " + (p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "CPTDEB" : "CPTCRED") + " = ? AND REFERENCE = ? AND AMOUNT = ?)";
                                // The parameter is named after the chosen column, and its value
                                // drops the first four characters of cptetrn: 'ABCD123456' is
                                // bound as '123456'. A cptetrn shorter than four characters makes
                                // Substring throw, which aborts the whole request with error 2.
                                l_oCmd2.Parameters.Append(l_oCmd2.CreateParameter((p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "CPTDEB" : "CPTCRED"), ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 255, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                l_oCmd2.Parameters.Append(l_oCmd2.CreateParameter("REFERENCE", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 255, p_oDataReq.transactions[i].reftrn));
                                // AMOUNT is adNumeric with size 0. Its precision and scale are set
                                // on the third appended parameter just after, so the value is sent
                                // as NUMERIC(19,5). With that scale an amount of 12.3 is sent as
                                // 12.30000, and it must equal the stored amount exactly.
                                l_oCmd2.Parameters.Append(l_oCmd2.CreateParameter("AMOUNT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                l_oCmd2.Parameters[2].NumericScale = 5;
                                l_oCmd2.Parameters[2].Precision = 19;
                                l_oRst = l_oCmd2.Execute(out l_oRecordsAffected);
                                // Deleting by the same ternary-derived name removes the account
                                // parameter that was appended, then the other two follow. This
                                // leaves l_oCmd2 empty for the next transaction.
                                l_oCmd2.Parameters.Delete((p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "CPTDEB" : "CPTCRED"));
                                l_oCmd2.Parameters.Delete("REFERENCE");
                                l_oCmd2.Parameters.Delete("AMOUNT");
                                if (!l_oRst.EOF)
                                {
                                    l_blnCommOk = true;
                                    l_oTrnRep.statustrn = new StatusTrnRep();
                                    // TYPEH is read as an int. DATEH is formatted as 'yyyy/MM/dd
                                    // HH:mm:ss' with the invariant culture, so the date text does
                                    // not depend on the server's locale. Every status date taken
                                    // from a query in this method uses that same format.
                                    int l_intStatus = (int)l_oRst["TYPEH"];
                                    l_oTrnRep.statustrn.date = ((DateTime)l_oRst["DATEH"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                    // TYPEH 3 or 8 gives COMERROR, 4 or 6 gives COMOK, and any
                                    // other value gives COMINPROGRESS. Once a row exists, the
                                    // communication stage always decides, whatever the code.
                                    if (l_intStatus == 3 || l_intStatus == 8)
                                    {
                                        l_oTrnRep.statustrn.id = "COMERROR";
                                        l_oTrnRep.statustrn.label = new LocData();
                                        l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMERROR_SHORT", m_dicCultureInfo["fr"]));
                                        l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMERROR_SHORT", m_dicCultureInfo["es"]));
                                        l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMERROR_SHORT", m_dicCultureInfo["en"]));
                                        l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMERROR_SHORT", m_dicCultureInfo["pt"]));
                                        l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMERROR_SHORT", m_dicCultureInfo["it"]));
                                    }
                                    else if (l_intStatus == 4 || l_intStatus == 6)
                                    {
                                        l_oTrnRep.statustrn.id = "COMOK";
                                        l_oTrnRep.statustrn.label = new LocData();
                                        l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMOK_SHORT", m_dicCultureInfo["fr"]));
                                        l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMOK_SHORT", m_dicCultureInfo["es"]));
                                        l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMOK_SHORT", m_dicCultureInfo["en"]));
                                        l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMOK_SHORT", m_dicCultureInfo["pt"]));
                                        l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMOK_SHORT", m_dicCultureInfo["it"]));
                                    }
                                    else
                                    {
                                        l_oTrnRep.statustrn.id = "COMINPROGRESS";
                                        l_oTrnRep.statustrn.label = new LocData();
                                        l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMINPROGRESS_SHORT", m_dicCultureInfo["fr"]));
                                        l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMINPROGRESS_SHORT", m_dicCultureInfo["es"]));
                                        l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMINPROGRESS_SHORT", m_dicCultureInfo["en"]));
                                        l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMINPROGRESS_SHORT", m_dicCultureInfo["pt"]));
                                        l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_COMINPROGRESS_SHORT", m_dicCultureInfo["it"]));
                                    }
                                }
                                // Closed inside the path test because only this branch executed a
                                // query into the variable.
                                l_oRst.Close();
                                l_oRst = null;
                            }

                            // Reached when there is no BCP connection, or no communication history
                            // matched the transaction.
                            if (!l_blnCommOk)
                            {

                                bool l_blnPdsREJOk = false;
                                if (l_strDCAFPath != "")
                                {


                                    // Keeps the latest entry per REF_TFI in PDSFILESTATUSHST,
                                    // restricted to files that appear in VIEWPDSBANKFILEREJ for
                                    // this account, reference and amount. Unlike the BCP query,
                                    // the account column here does not depend on typetrn. Only the
                                    // date is read.
                                    l_oCmd3.CommandText = "SELECT PDSFILESTATUSHST.STATUS_DATE FROM PDSFILESTATUSHST " + l_strWithNoLock + " WHERE PDSFILESTATUSHST.STATUS_DATE = (SELECT MAX(HST.STATUS_DATE) FROM PDSFILESTATUSHST HST " + l_strWithNoLock + " WHERE HST.REF_TFI = PDSFILESTATUSHST.REF_TFI) AND EXISTS(SELECT REF_TFI FROM VIEWPDSBANKFILEREJ " + l_strWithNoLock + " WHERE VIEWPDSBANKFILEREJ.REF_TFI = PDSFILESTATUSHST.REF_TFI AND VIEWPDSBANKFILEREJ.LOCALACCOUNTID = ? AND VIEWPDSBANKFILEREJ.CTL_REF_TRANS = ? AND VIEWPDSBANKFILEREJ.CTL_MONTANT = ?)";
                                    // The account is bound as fixed-length adWChar 50 and the
                                    // reference as adVarWChar 250. Every LOCALACCOUNTID and
                                    // CTL_REF_TRANS parameter below reuses these shapes.
                                    l_oCmd3.Parameters.Append(l_oCmd3.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                    l_oCmd3.Parameters.Append(l_oCmd3.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                    l_oCmd3.Parameters.Append(l_oCmd3.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                    l_oCmd3.Parameters[2].NumericScale = 5;
                                    l_oCmd3.Parameters[2].Precision = 19;
                                    l_oRst = l_oCmd3.Execute(out l_oRecordsAffected);
                                    l_oCmd3.Parameters.Delete("LOCALACCOUNTID");
                                    l_oCmd3.Parameters.Delete("CTL_REF_TRANS");
                                    l_oCmd3.Parameters.Delete("CTL_MONTANT");

                                    if (!l_oRst.EOF)
                                    {
                                        // A matching reject row is enough for PDSREJECTED; no
                                        // status code is inspected.
                                        l_blnPdsREJOk = true;
                                        l_oTrnRep.statustrn = new StatusTrnRep();
                                        l_oTrnRep.statustrn.date = ((DateTime)l_oRst["STATUS_DATE"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                        l_oTrnRep.statustrn.id = "PDSREJECTED";
                                        l_oTrnRep.statustrn.label = new LocData();
                                        l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["fr"]));
                                        l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["es"]));
                                        l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["en"]));
                                        l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["pt"]));
                                        l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["it"]));
                                    }

                                    l_oRst.Close();
                                    l_oRst = null;
                                }

                                // Reached when there is no PDS connection, or no reject row
                                // matched.
                                if (!l_blnPdsREJOk)
                                {

                                    // Set when the PDS status history has a row for this
                                    // transaction. The query runs only when a PDS path exists, so
                                    // without one the flag stays false.
                                    bool l_blnPdsCPOk = false;
                                    if (l_strDCAFPath != "")
                                    {

                                        // Same latest-entry-per-file pattern as the reject query,
                                        // but over VIEWPDSBANKFILECP. It also returns STATUS for
                                        // the mapping below.
                                        l_oCmd3.CommandText = "SELECT PDSFILESTATUSHST.STATUS,PDSFILESTATUSHST.STATUS_DATE FROM PDSFILESTATUSHST " + l_strWithNoLock + " WHERE PDSFILESTATUSHST.STATUS_DATE = (SELECT MAX(HST.STATUS_DATE) FROM PDSFILESTATUSHST HST " + l_strWithNoLock + " WHERE HST.REF_TFI = PDSFILESTATUSHST.REF_TFI) AND EXISTS(SELECT REF_TFI FROM VIEWPDSBANKFILECP " + l_strWithNoLock + " WHERE VIEWPDSBANKFILECP.REF_TFI = PDSFILESTATUSHST.REF_TFI AND VIEWPDSBANKFILECP.LOCALACCOUNTID = ? AND VIEWPDSBANKFILECP.CTL_REF_TRANS = ? AND VIEWPDSBANKFILECP.CTL_MONTANT = ?)";
                                        l_oCmd3.Parameters.Append(l_oCmd3.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                        l_oCmd3.Parameters.Append(l_oCmd3.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                        l_oCmd3.Parameters.Append(l_oCmd3.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                        l_oCmd3.Parameters[2].NumericScale = 5;
                                        l_oCmd3.Parameters[2].Precision = 19;
                                        l_oRst = l_oCmd3.Execute(out l_oRecordsAffected);
                                        l_oCmd3.Parameters.Delete("LOCALACCOUNTID");
                                        l_oCmd3.Parameters.Delete("CTL_REF_TRANS");
                                        l_oCmd3.Parameters.Delete("CTL_MONTANT");

                                        if (!l_oRst.EOF)
                                        {
                                            l_blnPdsCPOk = true;
                                            l_oTrnRep.statustrn = new StatusTrnRep();
                                            int l_intStatus = (int)l_oRst["STATUS"];
                                            l_oTrnRep.statustrn.date = ((DateTime)l_oRst["STATUS_DATE"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                            // STATUS maps to ids as follows: 11002, 11004, 11005
                                            // and 11007 give PDSTOBESIGN; 11003 and 11006 give
                                            // PDSREJECTED; 11050 to 11055 give PDSRETURNTOPARAPH;
                                            // 11044 and 11045 give PDSSTOP. Further, 11023, 11027
                                            // and 11036 give PDSSIGN1_1; 11019 and 11034 give
                                            // PDSSIGN1_2; 11022, 11026 and 11035 give PDSSIGN2_2;
                                            // 11046 and 11047 give PDSTRANSMITTEDTOCOM. Anything
                                            // else gives PDSINPROGRESS. No code appears in two
                                            // groups, so branch order does not change the result.
                                            if (l_intStatus == 11002 || l_intStatus == 11004 || l_intStatus == 11005 || l_intStatus == 11007)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSTOBESIGN";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTOBESIGN_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTOBESIGN_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTOBESIGN_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTOBESIGN_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTOBESIGN_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11003 || l_intStatus == 11006)
                                            {
                                                // Same id and label as the reject query above, here
                                                // reached through status codes 11003 and 11006 of
                                                // the status history.
                                                l_oTrnRep.statustrn.id = "PDSREJECTED";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11050 || l_intStatus == 11051 || l_intStatus == 11052 || l_intStatus == 11053 || l_intStatus == 11054 || l_intStatus == 11055)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSRETURNTOPARAPH";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSRETURNTOPARAPH_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSRETURNTOPARAPH_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSRETURNTOPARAPH_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSRETURNTOPARAPH_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSRETURNTOPARAPH_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11044 || l_intStatus == 11045)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSSTOP";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSTOP_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSTOP_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSTOP_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSTOP_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSTOP_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11023 || l_intStatus == 11027 || l_intStatus == 11036)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSSIGN1_1";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_1_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_1_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_1_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_1_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_1_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11019 || l_intStatus == 11034)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSSIGN1_2";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_2_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_2_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_2_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_2_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN1_2_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11022 || l_intStatus == 11026 || l_intStatus == 11035)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSSIGN2_2";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN2_2_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN2_2_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN2_2_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN2_2_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSSIGN2_2_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 11046 || l_intStatus == 11047)
                                            {
                                                l_oTrnRep.statustrn.id = "PDSTRANSMITTEDTOCOM";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else
                                            {
                                                l_oTrnRep.statustrn.id = "PDSINPROGRESS";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSINPROGRESS_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSINPROGRESS_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSINPROGRESS_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSINPROGRESS_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PDSINPROGRESS_SHORT", m_dicCultureInfo["it"]));
                                            }
                                        }

                                        // Closed inside the PDS path test for the same reason as
                                        // the earlier stages: only this branch ran a query into
                                        // it.
                                        l_oRst.Close();
                                        l_oRst = null;
                                    }

                                    // From here on every stage uses l_oCmd1 on the main database.
                                    // These stages therefore run whether or not the BCP or PDS
                                    // connections exist.
                                    if (!l_blnPdsCPOk)
                                    {
                                        // Set when the AF file query returns a row.
                                        bool l_blnPdsInSensOk = false;
                                        // Looks at top-level files P, where FILE_ID_CHILDOF is
                                        // null, and through the left join at each child file F.
                                        // Each output column takes F's FILE_ID, STATUS or
                                        // STATUS_DATE when F exists and a DTSAFBANKFILEREJ row
                                        // with REJ_FILE_ID equal to F's id links to a matching
                                        // DTSAFBANKFILECP line. Otherwise it takes P's value. The
                                        // WHERE keeps a pair only if a reject row links P to F for
                                        // this transaction, or P itself has a matching
                                        // DTSAFBANKFILECP line.
                                        l_oCmd1.CommandText = @"SELECT 
                                                                    CASE WHEN F.FILE_ID IS NULL THEN P.FILE_ID ELSE
                                                                        CASE WHEN EXISTS(SELECT DTSAFBANKFILEREJ.REJ_FILE_ID FROM DTSAFBANKFILEREJ " + l_strWithNoLock + @", DTSAFBANKFILECP " + l_strWithNoLock + @" WHERE DTSAFBANKFILEREJ.REJ_FILE_ID = CASE WHEN F.FILE_ID IS NULL THEN P.FILE_ID ELSE F.FILE_ID END
                                                                            AND DTSAFBANKFILEREJ.HPNUM = DTSAFBANKFILECP.HPNUM
                                                                            AND DTSAFBANKFILEREJ.POSITION = DTSAFBANKFILECP.POSITION
                                                                            AND DTSAFBANKFILECP.LOCALACCOUNTID = ?
                                                                            AND DTSAFBANKFILECP.CTL_REF_TRANS = ? AND DTSAFBANKFILECP.CTL_MONTANT = ?)
                                                                        THEN
                                                                            F.FILE_ID
                                                                        ELSE
                                                                            P.FILE_ID
                                                                        END
                                                                    END AS FILE_ID, 
	                                                                CASE WHEN F.FILE_ID IS NULL THEN P.STATUS ELSE
                                                                        CASE WHEN EXISTS(SELECT DTSAFBANKFILEREJ.REJ_FILE_ID FROM DTSAFBANKFILEREJ " + l_strWithNoLock + @", DTSAFBANKFILECP " + l_strWithNoLock + @" WHERE DTSAFBANKFILEREJ.REJ_FILE_ID = CASE WHEN F.FILE_ID IS NULL THEN P.FILE_ID ELSE F.FILE_ID END
                                                                            AND DTSAFBANKFILEREJ.HPNUM = DTSAFBANKFILECP.HPNUM
                                                                            AND DTSAFBANKFILEREJ.POSITION = DTSAFBANKFILECP.POSITION
                                                                            AND DTSAFBANKFILECP.LOCALACCOUNTID = ?
                                                                            AND DTSAFBANKFILECP.CTL_REF_TRANS = ? AND DTSAFBANKFILECP.CTL_MONTANT = ?)
                                                                        THEN
                                                                            F.STATUS
                                                                        ELSE
                                                                            P.STATUS
                                                                        END
                                                                    END AS STATUS, 
	                                                                CASE WHEN F.FILE_ID IS NULL THEN P.STATUS_DATE ELSE
                                                                        CASE WHEN EXISTS(SELECT DTSAFBANKFILEREJ.REJ_FILE_ID FROM DTSAFBANKFILEREJ " + l_strWithNoLock + @", DTSAFBANKFILECP " + l_strWithNoLock + @" WHERE DTSAFBANKFILEREJ.REJ_FILE_ID = CASE WHEN F.FILE_ID IS NULL THEN P.FILE_ID ELSE F.FILE_ID END
                                                                            AND DTSAFBANKFILEREJ.HPNUM = DTSAFBANKFILECP.HPNUM
                                                                            AND DTSAFBANKFILEREJ.POSITION = DTSAFBANKFILECP.POSITION
                                                                            AND DTSAFBANKFILECP.LOCALACCOUNTID = ?
                                                                            AND DTSAFBANKFILECP.CTL_REF_TRANS = ? AND DTSAFBANKFILECP.CTL_MONTANT = ?)
                                                                        THEN
                                                                            F.STATUS_DATE
                                                                        ELSE
                                                                            P.STATUS_DATE
                                                                        END
                                                                    END AS STATUS_DATE
                                                                    FROM DTSAFBANKFILE P " + l_strWithNoLock + @"
                                                                    LEFT OUTER JOIN DTSAFBANKFILE F " + l_strWithNoLock + @" ON F.FILE_ID_CHILDOF = P.FILE_ID WHERE P.FILE_ID_CHILDOF IS NULL
                                                                    AND (
                                                                            (SELECT COUNT(*) FROM DTSAFBANKFILEREJ " + l_strWithNoLock + @", DTSAFBANKFILECP " + l_strWithNoLock + @" WHERE
                                                                            DTSAFBANKFILEREJ.FILE_ID = P.FILE_ID AND
                                                                            DTSAFBANKFILEREJ.REJ_FILE_ID = F.FILE_ID
                                                                            AND DTSAFBANKFILEREJ.FILE_ID = DTSAFBANKFILECP.FILE_ID
                                                                            AND DTSAFBANKFILEREJ.HPNUM = DTSAFBANKFILECP.HPNUM
                                                                            AND DTSAFBANKFILEREJ.POSITION = DTSAFBANKFILECP.POSITION
                                                                            AND DTSAFBANKFILECP.LOCALACCOUNTID = ?
                                                                            AND DTSAFBANKFILECP.CTL_REF_TRANS = ? AND DTSAFBANKFILECP.CTL_MONTANT = ?) > 0
                                                                            OR
                                                                            EXISTS(SELECT DTSAFBANKFILECP.FILE_ID FROM DTSAFBANKFILECP " + l_strWithNoLock + @" WHERE DTSAFBANKFILECP.FILE_ID =
                                                                                     P.FILE_ID AND DTSAFBANKFILECP.LOCALACCOUNTID = ? AND DTSAFBANKFILECP.CTL_REF_TRANS = ? AND DTSAFBANKFILECP.CTL_MONTANT = ?
                                                                                    )
                                                                )";
                                        // Fifteen parameters are appended in five identical groups
                                        // of account, reference and amount. There is one group per
                                        // block of three placeholders in the SQL: the three CASE
                                        // columns, the COUNT test and the EXISTS test. ADO matches
                                        // '?' by position, so the groups must stay in this order
                                        // and number. A placeholder added to the SQL needs a
                                        // matching parameter here.
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                        // Precision and scale are set by index right after each
                                        // amount is appended. Indexes 2, 5, 8, 11 and 14 are the
                                        // third member of each group, so appending or removing a
                                        // parameter earlier in the list shifts them.
                                        l_oCmd1.Parameters[2].NumericScale = 5;
                                        l_oCmd1.Parameters[2].Precision = 19;
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                        l_oCmd1.Parameters[5].NumericScale = 5;
                                        l_oCmd1.Parameters[5].Precision = 19;
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                        l_oCmd1.Parameters[8].NumericScale = 5;
                                        l_oCmd1.Parameters[8].Precision = 19;
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                        l_oCmd1.Parameters[11].NumericScale = 5;
                                        l_oCmd1.Parameters[11].Precision = 19;
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                        l_oCmd1.Parameters[14].NumericScale = 5;
                                        l_oCmd1.Parameters[14].Precision = 19;
                                        l_oRst = l_oCmd1.Execute(out l_oRecordsAffected);
                                        // The names repeat five times, so deletion goes by index
                                        // rather than by name, from the last index down to 0.
                                        // Deleting from the end keeps the remaining indexes
                                        // stable: with 15 parameters, j runs from 14 down to 0 and
                                        // leaves the collection empty.
                                        for (int j = l_oCmd1.Parameters.Count - 1; j >= 0; j--)
                                        {
                                            l_oCmd1.Parameters.Delete(j);
                                        }


                                        // Only the first row is read. Without an ORDER BY, the
                                        // engine decides which matching file pair that is.
                                        if (!l_oRst.EOF)
                                        {
                                            l_blnPdsInSensOk = true;
                                            l_oTrnRep.statustrn = new StatusTrnRep();
                                            int l_intStatus = (int)l_oRst["STATUS"];
                                            l_oTrnRep.statustrn.date = ((DateTime)l_oRst["STATUS_DATE"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                            // AF status 19 gives PARAPHCTRLAFERROR, 21 gives
                                            // PARAPHAUTOCANCEL, 13 or 14 gives PARAPHMANUABORT,
                                            // and 15 or 104 gives PARAPHDEPO. The date comes from
                                            // the same parent-or-child choice as the status.
                                            if (l_intStatus == 19)
                                            {
                                                l_oTrnRep.statustrn.id = "PARAPHCTRLAFERROR";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHCTRLAFERROR_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHCTRLAFERROR_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHCTRLAFERROR_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHCTRLAFERROR_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHCTRLAFERROR_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 21)
                                            {
                                                l_oTrnRep.statustrn.id = "PARAPHAUTOCANCEL";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHAUTOCANCEL_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHAUTOCANCEL_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHAUTOCANCEL_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHAUTOCANCEL_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHAUTOCANCEL_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 13 || l_intStatus == 14)
                                            {
                                                l_oTrnRep.statustrn.id = "PARAPHMANUABORT";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHMANUABORT_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHMANUABORT_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHMANUABORT_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHMANUABORT_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHMANUABORT_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else if (l_intStatus == 15 || l_intStatus == 104)
                                            {
                                                l_oTrnRep.statustrn.id = "PARAPHDEPO";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHDEPO_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHDEPO_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHDEPO_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHDEPO_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHDEPO_SHORT", m_dicCultureInfo["it"]));
                                            }
                                            else
                                            {
                                                // Fallback for any AF status not listed above.
                                                l_oTrnRep.statustrn.id = "PARAPHINPROGRESS";
                                                l_oTrnRep.statustrn.label = new LocData();
                                                // This branch looks up IDS_STATUS_PARAPHINPROGRESS
                                                // in each language.
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHINPROGRESS", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHINPROGRESS", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHINPROGRESS", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHINPROGRESS", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PARAPHINPROGRESS", m_dicCultureInfo["it"]));
                                            }
                                        }

                                        l_oRst.Close();
                                        l_oRst = null;

                                        // Reached when the AF file tree has no file holding this
                                        // transaction.
                                        if (!l_blnPdsInSensOk)
                                        {
                                            // Set when a temporary transfer row of this job with a
                                            // recorded control error matches the transaction.
                                            bool l_blnPdsCPOWithCBOk = false;

                                            // Joins DTSPAYVIR_TMP to DTSPAYIMPXML on IDTRSVIR. It
                                            // keeps rows whose VPNAME equals the request origin
                                            // and whose IDBATCH belongs to a batch of this job.
                                            // The row must match on account (ACCT_FROM when
                                            // typetrn is exactly 'PAYMENT', ACCT_TO otherwise),
                                            // reference and amount, and have a non-null
                                            // VIRTMPERROR. Placeholders come in the order VPNAME,
                                            // IDJOB, account, reference, amount, and the
                                            // parameters below are appended in that same order.
                                            l_oCmd1.CommandText = "SELECT DTSPAYVIR_TMP.STATUS_DATE,DTSPAYIMPXML.VIRTMPERROR FROM DTSPAYIMPXML " + l_strWithNoLock + ",DTSPAYVIR_TMP " + l_strWithNoLock + " WHERE DTSPAYVIR_TMP.VPNAME = ? AND DTSPAYIMPXML.IDTRSVIR = DTSPAYVIR_TMP.IDTRSVIR  AND IDBATCH IN (SELECT IDBATCH from DTSPAYBATCH " + l_strWithNoLock + ", DTSPAYORIFILE " + l_strWithNoLock + " WHERE DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE AND DTSPAYORIFILE.IDJOB = ?) AND DTSPAYVIR_TMP." + (p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "ACCT_FROM" : "ACCT_TO") + " = ? AND DTSPAYVIR_TMP.REFERENCE = ? AND DTSPAYVIR_TMP.AMOUNT = ? AND VIRTMPERROR IS NOT NULL";
                                            // A null origin is bound as an empty string. The
                                            // declared size is the origin's length but never below
                                            // 1: 1 for a null or empty origin, 3 for 'ABC'. The
                                            // reference here is adVarWChar 128, narrower than the
                                            // 250 used by the AF queries.
                                            l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("VPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, (p_oDataReq.origin ?? "").Length), p_oDataReq.origin ?? ""));
                                            l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                                            l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter((p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "ACCT_FROM" : "ACCT_TO"), ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                            l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("REFERENCE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oDataReq.transactions[i].reftrn));
                                            l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("AMOUNT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                            // Index 4 is the fifth parameter, AMOUNT; it gets the
                                            // same NUMERIC(19,5) shape as every other amount.
                                            l_oCmd1.Parameters[4].NumericScale = 5;
                                            l_oCmd1.Parameters[4].Precision = 19;
                                            l_oRst = l_oCmd1.Execute(out l_oRecordsAffected);
                                            // Cleared by index from the end, as after the AF
                                            // query, so l_oCmd1 is empty for the next query.
                                            for (int j = l_oCmd1.Parameters.Count - 1; j >= 0; j--)
                                            {
                                                l_oCmd1.Parameters.Delete(j);
                                            }

                                            if (!l_oRst.EOF)
                                            {
                                                l_blnPdsCPOWithCBOk = true;
                                                l_oTrnRep.statustrn = new StatusTrnRep();
                                                // PAYCTRLERROR takes its date from
                                                // DTSPAYVIR_TMP.STATUS_DATE and its addinfo from the
                                                // stored control error.
                                                l_oTrnRep.statustrn.id = "PAYCTRLERROR";
                                                l_oTrnRep.statustrn.date = ((DateTime)l_oRst["STATUS_DATE"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                                                l_oTrnRep.statustrn.label = new LocData();
                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYCTRLERROR_SHORT", m_dicCultureInfo["fr"]));
                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYCTRLERROR_SHORT", m_dicCultureInfo["es"]));
                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYCTRLERROR_SHORT", m_dicCultureInfo["en"]));
                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYCTRLERROR_SHORT", m_dicCultureInfo["pt"]));
                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYCTRLERROR_SHORT", m_dicCultureInfo["it"]));

                                                l_oTrnRep.statustrn.addinfo = new LocData();
                                                // VIRTMPERROR is passed to m_GetAppError with the
                                                // language code, and the result is escaped. The
                                                // column is read once per language. The guard maps a
                                                // DBNull value to an empty string before the call,
                                                // while the SQL already keeps only non-null errors.
                                                l_oTrnRep.statustrn.addinfo.fr = HttpUtility.JavaScriptStringEncode(m_GetAppError(!DBNull.Value.Equals(l_oRst["VIRTMPERROR"]) ? (string)l_oRst["VIRTMPERROR"] : "", "fr"));
                                                l_oTrnRep.statustrn.addinfo.es = HttpUtility.JavaScriptStringEncode(m_GetAppError(!DBNull.Value.Equals(l_oRst["VIRTMPERROR"]) ? (string)l_oRst["VIRTMPERROR"] : "", "es"));
                                                l_oTrnRep.statustrn.addinfo.en = HttpUtility.JavaScriptStringEncode(m_GetAppError(!DBNull.Value.Equals(l_oRst["VIRTMPERROR"]) ? (string)l_oRst["VIRTMPERROR"] : "", "en"));
                                                l_oTrnRep.statustrn.addinfo.pt = HttpUtility.JavaScriptStringEncode(m_GetAppError(!DBNull.Value.Equals(l_oRst["VIRTMPERROR"]) ? (string)l_oRst["VIRTMPERROR"] : "", "pt"));
                                                l_oTrnRep.statustrn.addinfo.it = HttpUtility.JavaScriptStringEncode(m_GetAppError(!DBNull.Value.Equals(l_oRst["VIRTMPERROR"]) ? (string)l_oRst["VIRTMPERROR"] : "", "it"));
                                            }

                                            l_oRst.Close();
                                            l_oRst = null;

                                            // Reached when no control error row matched.
                                            if (!l_blnPdsCPOWithCBOk)
                                            {

                                                // Set when a generated file of this job holds a
                                                // transfer that matches the transaction.
                                                bool l_blnPayGenFileOk = false;
                                                // Selects generated files of this job, joined
                                                // through DTSPAYORIFILE and DTSPAYBATCH. It keeps
                                                // those whose batch contains a DTSPAYVIR row with
                                                // the matching account, reference and amount; the
                                                // account column follows typetrn as in the previous
                                                // query. Unlike that query, the origin is not used.
                                                // Placeholders run IDJOB, account, reference,
                                                // amount.
                                                l_oCmd1.CommandText = "SELECT DTSPAYGENFILE.RECDATE,DTSPAYGENFILE.FILEERROR,DTSPAYGENFILE.FILESTATUS,DTSPAYGENFILE.FILEREFEXT FROM DTSPAYGENFILE " + l_strWithNoLock + ",DTSPAYORIFILE " + l_strWithNoLock + ",DTSPAYBATCH " + l_strWithNoLock + " WHERE DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE AND DTSPAYORIFILE.IDJOB = DTSPAYGENFILE.IDJOB AND DTSPAYGENFILE.IDJOB = ? AND EXISTS(SELECT DTSPAYVIR.IDTRSVIR FROM DTSPAYVIR " + l_strWithNoLock + " WHERE DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYVIR." + (p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "ACCT_FROM" : "ACCT_TO") + " = ? AND DTSPAYVIR.REFERENCE = ? AND DTSPAYVIR.AMOUNT = ?)";
                                                l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                                                l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter((p_oDataReq.transactions[i].typetrn == "PAYMENT" ? "ACCT_FROM" : "ACCT_TO"), ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                                                l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("REFERENCE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oDataReq.transactions[i].reftrn));
                                                l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("AMOUNT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                                                // Index 3 is AMOUNT, the fourth parameter here.
                                                l_oCmd1.Parameters[3].NumericScale = 5;
                                                l_oCmd1.Parameters[3].Precision = 19;
                                                l_oRst = l_oCmd1.Execute(out l_oRecordsAffected);
                                                for (int j = l_oCmd1.Parameters.Count - 1; j >= 0; j--)
                                                {
                                                    l_oCmd1.Parameters.Delete(j);
                                                }

                                                if (!l_oRst.EOF)
                                                {
                                                    l_blnPayGenFileOk = true;
                                                    // FILESTATUS drives the id and RECDATE supplies the
                                                    // date.
                                                    int l_intStatus = (int)l_oRst["FILESTATUS"];
                                                    l_oTrnRep.statustrn = new StatusTrnRep();
                                                    l_oTrnRep.statustrn.date = ((DateTime)l_oRst["RECDATE"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                                    // 50009 gives PAYPOSTGENERROR and 50008 defers to
                                                    // FILEREFEXT. Any other FILESTATUS gives
                                                    // PAYINPROGRESS, but with RECDATE set, unlike the
                                                    // dateless PAYINPROGRESS of the fallback below.
                                                    if (l_intStatus == 50009)
                                                    {
                                                        l_oTrnRep.statustrn.id = "PAYPOSTGENERROR";
                                                        l_oTrnRep.statustrn.label = new LocData();
                                                        l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENERROR_SHORT", m_dicCultureInfo["fr"]));
                                                        l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENERROR_SHORT", m_dicCultureInfo["es"]));
                                                        l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENERROR_SHORT", m_dicCultureInfo["en"]));
                                                        l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENERROR_SHORT", m_dicCultureInfo["pt"]));
                                                        l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENERROR_SHORT", m_dicCultureInfo["it"]));
                                                    }
                                                    else if (l_intStatus == 50008)
                                                    {
                                                        // FILEREFEXT is trimmed and compared exactly, case
                                                        // included. '  NO ACTION ' becomes 'NO ACTION' and
                                                        // gives PAYGEN, and 'DEPOSITED FILE' gives PAYDEPO.
                                                        // NULL becomes an empty string and, like 'No Action'
                                                        // or any other text, falls through to the default
                                                        // PAYPOSTGENSUCCESS.
                                                        string l_strAction = !DBNull.Value.Equals(l_oRst["FILEREFEXT"]) ? ((string)l_oRst["FILEREFEXT"]).Trim() : "";
                                                        switch (l_strAction)
                                                        {
                                                            case "NO ACTION":
                                                                l_oTrnRep.statustrn.id = "PAYGEN";
                                                                l_oTrnRep.statustrn.label = new LocData();
                                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYGEN_SHORT", m_dicCultureInfo["fr"]));
                                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYGEN_SHORT", m_dicCultureInfo["es"]));
                                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYGEN_SHORT", m_dicCultureInfo["en"]));
                                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYGEN_SHORT", m_dicCultureInfo["pt"]));
                                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYGEN_SHORT", m_dicCultureInfo["it"]));

                                                                break;
                                                            case "DEPOSITED FILE":
                                                                l_oTrnRep.statustrn.id = "PAYDEPO";
                                                                l_oTrnRep.statustrn.label = new LocData();
                                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYDEPO_SHORT", m_dicCultureInfo["fr"]));
                                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYDEPO_SHORT", m_dicCultureInfo["es"]));
                                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYDEPO_SHORT", m_dicCultureInfo["en"]));
                                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYDEPO_SHORT", m_dicCultureInfo["pt"]));
                                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYDEPO_SHORT", m_dicCultureInfo["it"]));
                                                                break;

                                                            default:
                                                                l_oTrnRep.statustrn.id = "PAYPOSTGENSUCCESS";
                                                                l_oTrnRep.statustrn.label = new LocData();
                                                                l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENSUCCESS_SHORT", m_dicCultureInfo["fr"]));
                                                                l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENSUCCESS_SHORT", m_dicCultureInfo["es"]));
                                                                l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENSUCCESS_SHORT", m_dicCultureInfo["en"]));
                                                                l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENSUCCESS_SHORT", m_dicCultureInfo["pt"]));
                                                                l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYPOSTGENSUCCESS_SHORT", m_dicCultureInfo["it"]));
                                                                break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        l_oTrnRep.statustrn.id = "PAYINPROGRESS";
                                                        l_oTrnRep.statustrn.label = new LocData();
                                                        l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["fr"]));
                                                        l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["es"]));
                                                        l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["en"]));
                                                        l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["pt"]));
                                                        l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["it"]));
                                                    }

                                                }

                                                l_oRst.Close();
                                                l_oRst = null;
                                                // No source matched at all, so the transaction
                                                // reports PAYINPROGRESS with a fresh status object
                                                // and no date.
                                                if (!l_blnPayGenFileOk)
                                                {
                                                    l_oTrnRep.statustrn = new StatusTrnRep();
                                                    l_oTrnRep.statustrn.id = "PAYINPROGRESS";
                                                    l_oTrnRep.statustrn.label = new LocData();
                                                    l_oTrnRep.statustrn.label.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["fr"]));
                                                    l_oTrnRep.statustrn.label.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["es"]));
                                                    l_oTrnRep.statustrn.label.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["en"]));
                                                    l_oTrnRep.statustrn.label.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["pt"]));
                                                    l_oTrnRep.statustrn.label.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", m_dicCultureInfo["it"]));
                                                }

                                            }

                                        }
                                    }
                                }
                            }
                        }

                        /**************** AF INFO ********************/
                        l_oCmd1.CommandText = "SELECT DTSPAYWORKFLOW.CTRLAF,DTSAFBANKFILECP.AFANOID FROM DTSAFBANKFILE " + l_strWithNoLock + ",DTSPAYWORKFLOW " + l_strWithNoLock + ",DTSAFBANKFILECP " + l_strWithNoLock + " WHERE DTSAFBANKFILE.FILE_ID_CHILDOF IS NULL AND DTSAFBANKFILE.IDWF = DTSPAYWORKFLOW.IDWF AND DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID AND DTSAFBANKFILECP.LOCALACCOUNTID = ? AND DTSAFBANKFILECP.CTL_REF_TRANS = ? AND DTSAFBANKFILECP.CTL_MONTANT = ?";
                        // The afstate query above runs for every transaction after its status was
                        // chosen, including the job-level TKERROR and PAYINPROGRESS cases. It
                        // joins top-level DTSAFBANKFILE rows to their DTSPAYWORKFLOW by IDWF, and
                        // to DTSAFBANKFILECP lines matching account, reference and amount. It then
                        // reads CTRLAF and AFANOID. These parameters use the same shapes as the AF
                        // file query.
                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.transactions[i].cptetrn.Substring(4)));
                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, p_oDataReq.transactions[i].reftrn));
                        l_oCmd1.Parameters.Append(l_oCmd1.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oDataReq.transactions[i].amounttrn));
                        // Index 2 is CTL_MONTANT, set to NUMERIC(19,5) like every amount.
                        l_oCmd1.Parameters[2].NumericScale = 5;
                        l_oCmd1.Parameters[2].Precision = 19;

                        l_oRst = l_oCmd1.Execute(out l_oRecordsAffected);
                        // Cleared from the end so the next transaction's first query on l_oCmd1
                        // starts with an empty collection.
                        for (int j = l_oCmd1.Parameters.Count - 1; j >= 0; j--)
                        {
                            l_oCmd1.Parameters.Delete(j);
                        }

                        // Without a matching line, afstate stays unset on the reply item. Only the
                        // first row is read.
                        if (!l_oRst.EOF)
                        {
                            // CTRLAF 1 with AFANOID 1 gives the ANO text, and CTRLAF 1 with any
                            // other AFANOID gives NOANO. Any CTRLAF other than 1 gives NOCTRL,
                            // whatever AFANOID holds.
                            if ((int)l_oRst["CTRLAF"] == 1)
                            {
                                if ((int)l_oRst["AFANOID"] == 1)
                                {
                                    l_oTrnRep.afstate = new LocData();
                                    l_oTrnRep.afstate.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_ANO_SHORT", m_dicCultureInfo["fr"]));
                                    l_oTrnRep.afstate.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_ANO_SHORT", m_dicCultureInfo["es"]));
                                    l_oTrnRep.afstate.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_ANO_SHORT", m_dicCultureInfo["en"]));
                                    l_oTrnRep.afstate.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_ANO_SHORT", m_dicCultureInfo["pt"]));
                                    l_oTrnRep.afstate.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_ANO_SHORT", m_dicCultureInfo["it"]));
                                }
                                else
                                {
                                    l_oTrnRep.afstate = new LocData();
                                    l_oTrnRep.afstate.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOANO_SHORT", m_dicCultureInfo["fr"]));
                                    l_oTrnRep.afstate.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOANO_SHORT", m_dicCultureInfo["es"]));
                                    l_oTrnRep.afstate.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOANO_SHORT", m_dicCultureInfo["en"]));
                                    l_oTrnRep.afstate.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOANO_SHORT", m_dicCultureInfo["pt"]));
                                    l_oTrnRep.afstate.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOANO_SHORT", m_dicCultureInfo["it"]));
                                }
                            }
                            else
                            {
                                l_oTrnRep.afstate = new LocData();
                                l_oTrnRep.afstate.fr = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOCTRL_SHORT", m_dicCultureInfo["fr"]));
                                l_oTrnRep.afstate.es = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOCTRL_SHORT", m_dicCultureInfo["es"]));
                                l_oTrnRep.afstate.en = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOCTRL_SHORT", m_dicCultureInfo["en"]));
                                l_oTrnRep.afstate.pt = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOCTRL_SHORT", m_dicCultureInfo["pt"]));
                                l_oTrnRep.afstate.it = HttpUtility.JavaScriptStringEncode(ResourcePAY.ResourceManager.GetString("IDS_AFSTATE_NOCTRL_SHORT", m_dicCultureInfo["it"]));
                            }

                        }

                        /****************** FIN AF INFO ******************/

                        l_oRep.transactions.Add(l_oTrnRep);
                    }
                }
            }
            catch (Exception l_oException)
            {
                // Any failure inside the try becomes error 2 with the exception message: an
                // unreachable database, a short cptetrn, or a column that does not cast to the
                // expected type. Transactions added before the failure stay in the reply; the
                // failing one is not added.
                l_oRep.error.number = 2;
                l_oRep.error.description = l_oException.Message;
                // Details including the HResult and stack trace go only to the console, and only
                // with Debug on. The caller sees just the message.
                if (Debug) Console.WriteLine("FollowTrnInRaldevioSolutions error : HResult = [" + l_oException.HResult + "] ,Message = [" + l_oException.Message + "], StackTrace = [" + l_oException.StackTrace + "]");
            }
            finally
            {
                // Each connection is closed only when it is open. The second and third are never
                // opened without their paths, and none is open after the early permission return,
                // so the state test skips them in those cases.
                if (l_oDBCnx1 != null && l_oDBCnx1.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oDBCnx1.Close();
                }
                if (l_oDBCnx2 != null && l_oDBCnx2.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oDBCnx2.Close();
                }
                if (l_oDBCnx3 != null && l_oDBCnx3.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oDBCnx3.Close();
                }
            }

            // The same reply object is returned here on every path that reaches the end. The
            // permission refusal returns the object itself earlier.
            return l_oRep;
        }
    }
}
