// Stand-in for DTSPAYMENT, the outside payment engine (COM library) the payment service and its
// worker drive: job and transaction history, the manage-file lists, the import / batch /
// payment-file chain, payment controls by third-party providers, bank APIs and beneficiaries.
// It works on the MariaDB tables the service code names (DTSPAYJOB, DTSAFJOB, DTSAFDATA, DTSPAYORIFILE,
// DTSPAYBATCH, DTSPAYVIR, DTSPAYREMISE, DTSPAYSTATUS_REMISE, DTSPAYGENFILE, DTSPAYCORRID,
// DTSAFBANKFILE, DTSAFBANKFILECP, DTSAFBANKFILECP_MODIF, DTSAFBANKFILEREJ) and does the plain minimum the
// code reads back: a posted flow becomes a plain XML file, split by payment type, imported as one batch
// per type (the transactions' fields the lists filter on recorded), passed by enrichment and check, made
// one remittance per batch and written as a plain text payment file;
// ending a managed file's workflow deposits the file where its workflow says (signature and
// communication end it deposited, not sent), first leaving out its transactions with an anomaly when
// the workflow cleans after anti-fraud; a linked file ends the workflows of the files it holds
// transactions of; a transaction's urgency, execution date, fees and economic motive are changed as
// recorded and put back from the values its first change note keeps. No bank format is produced and
// the bank file itself is not changed. Provider controls (TRUSTPAIR, SisId) reach no provider: a managed
// file's control passes with no anomaly and asks no further try; a JSON flow posted for validation is
// kept in DTSAFDATA, each transaction answered valid, and its response flow is the posted flow with each
// transaction's status. The bank API members (tokens, one-time password, instant payments) reach the
// banks' servers named in dtspay_bankapi.xml. Beneficiaries: DTSPAYMENT.Beneficiary.cs.
// Like a COM engine, it reaches the database late-bound through ADODB (created by name).
using System;
using System.Collections.Generic;
using System.Text;

namespace DTSPAYMENT
{
    public enum DATA_BASE_TYPE { SQLSERVER = 1, ORACLE = 2 }

    /// <summary>Settings every engine object receives from its caller.</summary>
    public class EngineObject
    {
        public string EntityName { get; set; }
        public short DsnFiType { get; set; }
        public string DsnFi { get; set; }
        public string UserName { get; set; }
        public string FullUser_Name { get; set; }
        public string Workgroup { get; set; }
        public bool DebugMode { get; set; }
        public bool Debug { get; set; }
        public bool WriteStackTrace { get; set; }
        public bool GenRpt { get; set; }

        /// <summary>Runs a SQL text with '?' markers bound to p_arrValues, returns the rows.</summary>
        protected List<Dictionary<string, object>> Query(string p_strSql, params object[] p_arrValues)
        {
            dynamic l_oConn = Activator.CreateInstance(Type.GetType("ADODB.Connection, ADODB", true));
            l_oConn.Open(DsnFi, "", "", -1);
            try
            {
                dynamic l_oCmd = Activator.CreateInstance(Type.GetType("ADODB.Command, ADODB", true));
                l_oCmd.ActiveConnection = l_oConn;
                l_oCmd.CommandText = p_strSql;
                foreach (object l_oValue in p_arrValues)
                {
                    dynamic l_oParam = l_oCmd.CreateParameter();
                    l_oParam.Value = l_oValue;
                    l_oCmd.Parameters.Append(l_oParam);
                }
                object l_oAffected;
                dynamic l_oRst = l_oCmd.Execute(out l_oAffected);
                List<Dictionary<string, object>> l_lstRows = new List<Dictionary<string, object>>();
                if (l_oRst == null || l_oRst.State == 0) return l_lstRows;
                while (!l_oRst.EOF)
                {
                    Dictionary<string, object> l_dicRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (dynamic l_oField in l_oRst.Fields)
                    {
                        object l_oVal = l_oField.Value;
                        l_dicRow[(string)l_oField.Name] = l_oVal is DBNull ? null : l_oVal;
                    }
                    l_lstRows.Add(l_dicRow);
                    l_oRst.MoveNext();
                }
                l_oRst.Close();
                return l_lstRows;
            }
            finally
            {
                l_oConn.Close();
            }
        }

        protected static string Str(Dictionary<string, object> p_dicRow, string p_strCol)
        {
            object l_oVal;
            return p_dicRow.TryGetValue(p_strCol, out l_oVal) && l_oVal != null ? (l_oVal is DateTime ? ((DateTime)l_oVal).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(l_oVal, System.Globalization.CultureInfo.InvariantCulture).Trim()) : null;
        }

        protected static long Num(Dictionary<string, object> p_dicRow, string p_strCol)
        {
            string l_strVal = Str(p_dicRow, p_strCol);
            return string.IsNullOrEmpty(l_strVal) ? 0 : (long)decimal.Parse(l_strVal, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>ORDER BY column from a whitelist, then LIMIT/OFFSET of the requested page.</summary>
        protected static string OrderAndPage(string p_strColumn, string[] p_arrAllowed, string p_strDefault, string p_strOrder, int p_iPageSize, int p_iCurrentPage)
        {
            string l_strCol = p_strDefault;
            foreach (string l_strAllowed in p_arrAllowed)
                if (string.Equals(l_strAllowed, p_strColumn, StringComparison.OrdinalIgnoreCase)) l_strCol = l_strAllowed;
            int l_iSize = p_iPageSize < 1 ? 1000 : p_iPageSize;
            int l_iPage = p_iCurrentPage < 1 ? 1 : p_iCurrentPage;
            return " ORDER BY " + l_strCol + (string.Equals(p_strOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC")
                + " LIMIT " + l_iSize + " OFFSET " + ((l_iPage - 1) * l_iSize);
        }

        /// <summary>Creation-date condition of the period codes 1..7 (today, 7 days, 30 days, 12 months, week, month, year).</summary>
        protected static void AddPeriod(StringBuilder p_sbWhere, List<object> p_lstValues, string p_strColumn, string p_strPeriod)
        {
            if (string.IsNullOrEmpty(p_strPeriod)) return;
            DateTime l_dtNow = DateTime.Today;
            DateTime l_dtFrom;
            switch (p_strPeriod)
            {
                case "1": l_dtFrom = l_dtNow; break;
                case "2": l_dtFrom = l_dtNow.AddDays(-7); break;
                case "3": l_dtFrom = l_dtNow.AddDays(-30); break;
                case "4": l_dtFrom = l_dtNow.AddMonths(-12); break;
                case "5": l_dtFrom = l_dtNow.AddDays(-(((int)l_dtNow.DayOfWeek + 6) % 7)); break;
                case "6": l_dtFrom = new DateTime(l_dtNow.Year, l_dtNow.Month, 1); break;
                case "7": l_dtFrom = new DateTime(l_dtNow.Year, 1, 1); break;
                default: throw new ArgumentException("Unknown period [" + p_strPeriod + "]");
            }
            p_sbWhere.Append(" AND " + p_strColumn + " >= ?");
            p_lstValues.Add(l_dtFrom);
        }

        /// <summary>Job status groups: 1 in progress, 2 ended with error (3, 13), 3 ended with success (20).</summary>
        protected static void AddJobStatus(StringBuilder p_sbWhere, string p_strColumn, string p_strStatus)
        {
            if (string.IsNullOrEmpty(p_strStatus)) return;
            switch (p_strStatus)
            {
                case "1": p_sbWhere.Append(" AND " + p_strColumn + " NOT IN (3,13,20)"); break;
                case "2": p_sbWhere.Append(" AND " + p_strColumn + " IN (3,13)"); break;
                case "3": p_sbWhere.Append(" AND " + p_strColumn + " = 20"); break;
                default: throw new ArgumentException("Unknown job status [" + p_strStatus + "]");
            }
        }
    }

    #region History (jobs and transactions)
    public class PayJobListFilter
    {
        public string idjob;
        public string statusjob;
        public string periodjob;
        public string trntype;
        public string execdatefrom;
        public string execdateto;
        public string payoraccount;
        public string debbic;
        public string payor;
        public string paye;
        public string payeaccount;
        public string trnamount1type;
        public string trnamount1;
        public string trnamount2type;
        public string trnamount2;
        public string trnamountcurr;
        public string trnref;
        public string urgent;
        public string motif;
    }

    public class PayJobListParams
    {
        public string sortedcolumn;
        public string sortorder;
        public int pagesize;
        public int currentpage;
        public PayJobListFilter filter;
    }

    /// <summary>The filter is the caller's own filter object, read late-bound (idjob, statusjob, periodjob, ctrlmodel, provider).</summary>
    public class PaySecJobListParams
    {
        public string sortedcolumn;
        public string sortorder;
        public int pagesize;
        public int currentpage;
        public dynamic filter;
    }

    public class PayJob
    {
        public string idjob;
        public int jobstatus;
        public string datecrea;
        public string origin;
        public long nbrtrn;
        public string joberror;
    }

    public class PayTrn
    {
        public string reference;
        public string dateexec;
        public string amount;
        public string currency;
        public string payoraccount;
        public string payeaccount;
        public int trntype;
        public int status;
    }

    public class PaySecJob
    {
        public string idjob;
        public int jobstatus;
        public string datecrea;
        public string origin;
        public string ctrlmodel;
        public string provider;
        public string joberror;
    }

    public class HISTORY : EngineObject
    {
        /// <summary>
        /// Conditions on the transactions (DTSPAYVIR) of the filter's transaction fields: type (0 payment, 1 direct
        /// debit), names, accounts, BIC, reference and motive in part, execution date from (included) to (excluded),
        /// amounts compared as their type says, currency and urgency as they are.
        /// </summary>
        private static void AddTrnFilter(StringBuilder p_sbWhere, List<object> p_lstValues, PayJobListFilter p_oFlt)
        {
            if (!string.IsNullOrEmpty(p_oFlt.trntype)) p_sbWhere.Append(p_oFlt.trntype == "1" ? " AND DTSPAYVIR.VIR_TYPE = 6" : " AND DTSPAYVIR.VIR_TYPE <> 6");
            foreach (var l_oLike in new[] { new[] { "DEBTOR_NAME", p_oFlt.payor }, new[] { "CREDITOR_NAME", p_oFlt.paye }, new[] { "ACCT_FROM", p_oFlt.payoraccount }, new[] { "ACCT_TO", p_oFlt.payeaccount },
                new[] { "DEBTOR_BIC", p_oFlt.debbic }, new[] { "REFERENCE", p_oFlt.trnref }, new[] { "MOTIF", p_oFlt.motif } })
                if (!string.IsNullOrEmpty(l_oLike[1])) { p_sbWhere.Append(" AND DTSPAYVIR." + l_oLike[0] + " LIKE ?"); p_lstValues.Add("%" + l_oLike[1] + "%"); }
            if (!string.IsNullOrEmpty(p_oFlt.execdatefrom)) { p_sbWhere.Append(" AND DTSPAYVIR.OP_DATE >= ?"); p_lstValues.Add(DateTime.Parse(p_oFlt.execdatefrom, System.Globalization.CultureInfo.InvariantCulture)); }
            if (!string.IsNullOrEmpty(p_oFlt.execdateto)) { p_sbWhere.Append(" AND DTSPAYVIR.OP_DATE < ?"); p_lstValues.Add(DateTime.Parse(p_oFlt.execdateto, System.Globalization.CultureInfo.InvariantCulture)); }
            foreach (var l_oAmount in new[] { new[] { p_oFlt.trnamount1type, p_oFlt.trnamount1 }, new[] { p_oFlt.trnamount2type, p_oFlt.trnamount2 } })
            {
                if (string.IsNullOrEmpty(l_oAmount[1])) continue;
                string l_strOp = string.IsNullOrEmpty(l_oAmount[0]) ? "=" : l_oAmount[0];
                if (Array.IndexOf(new[] { "=", "<", "<=", ">", ">=" }, l_strOp) < 0) throw new ArgumentException("Unknown amount comparison [" + l_strOp + "]");
                p_sbWhere.Append(" AND DTSPAYVIR.AMOUNT " + l_strOp + " ?");
                p_lstValues.Add(decimal.Parse(l_oAmount[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            if (!string.IsNullOrEmpty(p_oFlt.trnamountcurr)) { p_sbWhere.Append(" AND DTSPAYVIR.CURRENCY = ?"); p_lstValues.Add(p_oFlt.trnamountcurr); }
            if (!string.IsNullOrEmpty(p_oFlt.urgent)) { p_sbWhere.Append(" AND DTSPAYVIR.URGENT = ?"); p_lstValues.Add(int.Parse(p_oFlt.urgent)); }
        }

        public List<PayJob> PayJobList(PayJobListParams p_oParams, ref int p_iTotalRecords)
        {
            PayJobListFilter l_oFlt = p_oParams.filter ?? new PayJobListFilter();
            StringBuilder l_sbWhere = new StringBuilder(" WHERE WORKGROUP = ?");
            List<object> l_lstValues = new List<object> { Workgroup ?? "" };
            if (Workgroup == null) { l_sbWhere = new StringBuilder(" WHERE 1 = 1"); l_lstValues.Clear(); }
            if (!string.IsNullOrEmpty(l_oFlt.idjob)) { l_sbWhere.Append(" AND IDJOB LIKE ?"); l_lstValues.Add("%" + l_oFlt.idjob + "%"); }
            AddJobStatus(l_sbWhere, "JOBSTATUS", l_oFlt.statusjob);
            AddPeriod(l_sbWhere, l_lstValues, "DATECREA", l_oFlt.periodjob);
            StringBuilder l_sbTrn = new StringBuilder();
            List<object> l_lstTrnValues = new List<object>();
            AddTrnFilter(l_sbTrn, l_lstTrnValues, l_oFlt);
            if (l_sbTrn.Length > 0)
            {
                l_sbWhere.Append(" AND EXISTS (SELECT 1 FROM DTSPAYVIR, DTSPAYBATCH, DTSPAYORIFILE WHERE DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE AND DTSPAYORIFILE.IDJOB = DTSPAYJOB.IDJOB" + l_sbTrn + ")");
                l_lstValues.AddRange(l_lstTrnValues);
            }

            p_iTotalRecords = (int)Num(Query("SELECT COUNT(*) AS NB FROM DTSPAYJOB" + l_sbWhere, l_lstValues.ToArray())[0], "NB");
            List<PayJob> l_lstJobs = new List<PayJob>();
            foreach (var l_dicRow in Query("SELECT IDJOB, JOBSTATUS, DATECREA, VPNAME, NBRTRN, JOBERROR FROM DTSPAYJOB" + l_sbWhere
                + OrderAndPage(p_oParams.sortedcolumn, new[] { "IDJOB", "JOBSTATUS", "DATECREA" }, "DATECREA", p_oParams.sortorder ?? "DESC", p_oParams.pagesize, p_oParams.currentpage), l_lstValues.ToArray()))
            {
                l_lstJobs.Add(new PayJob
                {
                    idjob = Str(l_dicRow, "IDJOB"),
                    jobstatus = (int)Num(l_dicRow, "JOBSTATUS"),
                    datecrea = Str(l_dicRow, "DATECREA"),
                    origin = Str(l_dicRow, "VPNAME"),
                    nbrtrn = Num(l_dicRow, "NBRTRN"),
                    joberror = Str(l_dicRow, "JOBERROR") ?? ""
                });
            }
            return l_lstJobs;
        }

        public List<PayTrn> PayTrnListByJob(string p_strIdJob, PayJobListParams p_oParams, ref int p_iTotalRecords)
        {
            PayJobListFilter l_oFlt = p_oParams.filter ?? new PayJobListFilter();
            StringBuilder l_sbWhere = new StringBuilder(" FROM DTSPAYVIR, DTSPAYBATCH, DTSPAYORIFILE WHERE DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE AND DTSPAYORIFILE.IDJOB = ?");
            List<object> l_lstValues = new List<object> { p_strIdJob };
            AddTrnFilter(l_sbWhere, l_lstValues, l_oFlt);

            p_iTotalRecords = (int)Num(Query("SELECT COUNT(*) AS NB" + l_sbWhere, l_lstValues.ToArray())[0], "NB");
            List<PayTrn> l_lstTrn = new List<PayTrn>();
            foreach (var l_dicRow in Query("SELECT DTSPAYVIR.REFERENCE, DTSPAYVIR.OP_DATE, DTSPAYVIR.AMOUNT, DTSPAYVIR.CURRENCY, DTSPAYVIR.ACCT_FROM, DTSPAYVIR.ACCT_TO, DTSPAYVIR.VIR_TYPE, DTSPAYVIR.STATUS" + l_sbWhere
                + OrderAndPage(p_oParams.sortedcolumn, new[] { "REFERENCE", "OP_DATE", "AMOUNT" }, "REFERENCE", p_oParams.sortorder, p_oParams.pagesize, p_oParams.currentpage), l_lstValues.ToArray()))
            {
                l_lstTrn.Add(new PayTrn
                {
                    reference = Str(l_dicRow, "REFERENCE"),
                    dateexec = Str(l_dicRow, "OP_DATE"),
                    amount = Str(l_dicRow, "AMOUNT"),
                    currency = Str(l_dicRow, "CURRENCY"),
                    payoraccount = Str(l_dicRow, "ACCT_FROM"),
                    payeaccount = Str(l_dicRow, "ACCT_TO"),
                    trntype = (int)Num(l_dicRow, "VIR_TYPE"),
                    status = (int)Num(l_dicRow, "STATUS")
                });
            }
            return l_lstTrn;
        }

        public List<PaySecJob> PaySecJobList(PaySecJobListParams p_oParams, ref int p_iTotalRecords)
        {
            StringBuilder l_sbWhere = new StringBuilder(" WHERE 1 = 1");
            List<object> l_lstValues = new List<object>();
            dynamic l_oFlt = p_oParams.filter;
            if (l_oFlt != null)
            {
                if (!string.IsNullOrEmpty((string)l_oFlt.idjob)) { l_sbWhere.Append(" AND IDJOB LIKE ?"); l_lstValues.Add("%" + (string)l_oFlt.idjob + "%"); }
                AddJobStatus(l_sbWhere, "JOBSTATUS", (string)l_oFlt.statusjob);
                AddPeriod(l_sbWhere, l_lstValues, "DATECREA", (string)l_oFlt.periodjob);
                // Filter codes 1 / 2: the request's mode 0 / 1 (internal, external), provider TRUSTPAIR / SisId.
                if (!string.IsNullOrEmpty((string)l_oFlt.ctrlmodel)) { l_sbWhere.Append(" AND REQUEST LIKE ?"); l_lstValues.Add("%\"mode\":\"" + ((string)l_oFlt.ctrlmodel == "1" ? "0" : "1") + "\"%"); }
                if (!string.IsNullOrEmpty((string)l_oFlt.provider)) { l_sbWhere.Append(" AND PROVIDER = ?"); l_lstValues.Add((string)l_oFlt.provider == "1" ? "TRUSTPAIR" : "SisId"); }
            }

            p_iTotalRecords = (int)Num(Query("SELECT COUNT(*) AS NB FROM DTSAFJOB" + l_sbWhere, l_lstValues.ToArray())[0], "NB");
            List<PaySecJob> l_lstJobs = new List<PaySecJob>();
            foreach (var l_dicRow in Query("SELECT IDJOB, JOBSTATUS, DATECREA, VPNAME, CTRLTYPE, PROVIDER, JOBERROR FROM DTSAFJOB" + l_sbWhere
                + OrderAndPage(p_oParams.sortedcolumn, new[] { "IDJOB", "JOBSTATUS", "DATECREA" }, "DATECREA", p_oParams.sortorder ?? "DESC", p_oParams.pagesize, p_oParams.currentpage), l_lstValues.ToArray()))
            {
                l_lstJobs.Add(new PaySecJob
                {
                    idjob = Str(l_dicRow, "IDJOB"),
                    jobstatus = (int)Num(l_dicRow, "JOBSTATUS"),
                    datecrea = Str(l_dicRow, "DATECREA"),
                    origin = Str(l_dicRow, "VPNAME"),
                    ctrlmodel = Str(l_dicRow, "CTRLTYPE"),
                    provider = Str(l_dicRow, "PROVIDER"),
                    joberror = Str(l_dicRow, "JOBERROR") ?? ""
                });
            }
            return l_lstJobs;
        }

        /// <summary>
        /// Puts a job created before the service start back to status 0 so that the worker takes
        /// it again. A job created after the start is still being handled and is left alone.
        /// </summary>
        public void RelaunchPayJob(string p_strIdJob, string p_strIdFic, DateTime p_dtServiceStarted)
        {
            var l_lstRows = Query("SELECT JOBSTATUS, DATECREA FROM DTSPAYJOB WHERE IDJOB = ?", p_strIdJob);
            if (l_lstRows.Count == 0) throw new Exception("IDJOB IS UNKNOWN.");
            object l_oDate = l_lstRows[0]["DATECREA"];
            if (l_oDate is DateTime && (DateTime)l_oDate >= p_dtServiceStarted && Num(l_lstRows[0], "JOBSTATUS") != 3 && Num(l_lstRows[0], "JOBSTATUS") != 13)
                return;
            Query("UPDATE DTSPAYJOB SET JOBSTATUS = 0, JOBERROR = NULL WHERE IDJOB = ?", p_strIdJob);
        }
    }
    #endregion

    #region Manage files
    public class ImplMANAGEFILE : EngineObject
    {
        public System.Collections.Hashtable HashSendFileCmd { get; set; }
        public string TransportWorkgroup { get; set; }
        public string TransportUser { get; set; }
        public string TransportToken { get; set; }

        public void ParentList<TFile>(ref int p_iTotalRecords, ref List<TFile> p_lstParent, object p_oParamsIn) where TFile : new()
        {
            dynamic p_oParams = p_oParamsIn;
            dynamic l_oFlt = p_oParams.filter;
            StringBuilder l_sbWhere = new StringBuilder(" FROM DTSAFBANKFILE WHERE DTSAFBANKFILE.FILE_ID_CHILDOF IS NULL");
            List<object> l_lstValues = new List<object>();
            if (l_oFlt != null)
            {
                if (!string.IsNullOrEmpty(l_oFlt.searchdescription)) { l_sbWhere.Append(" AND DTSAFBANKFILE.FILEORINAME LIKE ?"); l_lstValues.Add("%" + l_oFlt.searchdescription + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchstatus)) { l_sbWhere.Append(" AND DTSAFBANKFILE.STATUS = ?"); l_lstValues.Add(int.Parse(l_oFlt.searchstatus)); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpayor)) { l_sbWhere.Append(" AND EXISTS (SELECT 1 FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID AND DTSAFBANKFILECP.DEBTOR_NAME LIKE ?)"); l_lstValues.Add("%" + l_oFlt.searchpayor + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpayoraccount)) { l_sbWhere.Append(" AND EXISTS (SELECT 1 FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID AND DTSAFBANKFILECP.CTL_CPTDEBIT LIKE ?)"); l_lstValues.Add("%" + l_oFlt.searchpayoraccount + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpaye)) { l_sbWhere.Append(" AND EXISTS (SELECT 1 FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID AND DTSAFBANKFILECP.CREDITOR_NAME LIKE ?)"); l_lstValues.Add("%" + l_oFlt.searchpaye + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpayeaccount)) { l_sbWhere.Append(" AND EXISTS (SELECT 1 FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID AND DTSAFBANKFILECP.CTL_CPTCREDIT LIKE ?)"); l_lstValues.Add("%" + l_oFlt.searchpayeaccount + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.where)) l_sbWhere.Append(l_oFlt.where);
                if (!string.IsNullOrEmpty(l_oFlt.whereCP)) l_sbWhere.Append(" AND EXISTS (SELECT 1 FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID" + l_oFlt.whereCP + ")");
            }
            p_iTotalRecords = (int)Num(Query("SELECT COUNT(*) AS NB" + l_sbWhere, l_lstValues.ToArray())[0], "NB");
            string l_strSort = p_oParams.sortedColumn == "ID" ? "FILE_ID" : p_oParams.sortedColumn == "DATEGEN" ? "DATECREA" : p_oParams.sortedColumn == "LABEL" ? "FILEORINAME" : p_oParams.sortedColumn;
            foreach (var l_dicRow in Query("SELECT DTSAFBANKFILE.FILE_ID, DTSAFBANKFILE.DATECREA, DTSAFBANKFILE.STATUS, DTSAFBANKFILE.ERROR, DTSAFBANKFILE.FILEORINAME, DTSAFBANKFILE.FMTFORMAT, DTSAFBANKFILE.ORIPOST, DTSAFBANKFILE.EXTREFPOST,"
                + " (SELECT COUNT(*) FROM DTSAFBANKFILECP C WHERE C.FILE_ID = DTSAFBANKFILE.FILE_ID) AS NBRTRN,"
                + " (SELECT COUNT(*) FROM DTSAFBANKFILECP C WHERE C.FILE_ID = DTSAFBANKFILE.FILE_ID AND C.AFANOID <> 0) AS NBRANO"
                + l_sbWhere + OrderAndPage(l_strSort, new[] { "FILE_ID", "DATECREA", "STATUS", "NBRTRN", "FILEORINAME" }, "STATUS", p_oParams.sortOrder, p_oParams.pageSize, p_oParams.currentPage), l_lstValues.ToArray()))
            {
                dynamic l_oFile = new TFile();
                Fill(l_oFile, new Dictionary<string, object>
                {
                    ["fileid"] = Str(l_dicRow, "FILE_ID"),
                    ["datecrea"] = Str(l_dicRow, "DATECREA"),
                    ["status"] = (int)Num(l_dicRow, "STATUS"),
                    ["status_cause"] = Str(l_dicRow, "ERROR"),
                    ["label"] = Str(l_dicRow, "FILEORINAME"),
                    ["nbrano"] = Num(l_dicRow, "NBRANO"),
                    ["nbrtrn"] = Num(l_dicRow, "NBRTRN"),
                    ["format"] = Str(l_dicRow, "FMTFORMAT"),
                    ["oriext"] = Str(l_dicRow, "ORIPOST"),
                    ["refext"] = Str(l_dicRow, "EXTREFPOST"),
                    ["payorlst"] = new List<string>(), ["cptepayorlst"] = new List<string>(), ["payelst"] = new List<string>(), ["cptepayelst"] = new List<string>(), ["execdatelst"] = new List<string>(), ["amountlst"] = new List<string>()
                });
                foreach (var l_dicCp in Query("SELECT DEBTOR_NAME, CTL_CPTDEBIT, CREDITOR_NAME, CTL_CPTCREDIT, CTL_EXEC_DATE, CTL_MONTANT, CTL_DEVISE FROM DTSAFBANKFILECP WHERE FILE_ID = ?", l_oFile.fileid))
                {
                    AddOnce(l_oFile.payorlst, Str(l_dicCp, "DEBTOR_NAME"));
                    AddOnce(l_oFile.cptepayorlst, Str(l_dicCp, "CTL_CPTDEBIT"));
                    AddOnce(l_oFile.payelst, Str(l_dicCp, "CREDITOR_NAME"));
                    AddOnce(l_oFile.cptepayelst, Str(l_dicCp, "CTL_CPTCREDIT"));
                    AddOnce(l_oFile.execdatelst, Str(l_dicCp, "CTL_EXEC_DATE"));
                    AddOnce(l_oFile.amountlst, Str(l_dicCp, "CTL_DEVISE") + " " + Str(l_dicCp, "CTL_MONTANT"));
                }
                l_oFile.payorcount = l_oFile.payorlst.Count; l_oFile.cptepayorcount = l_oFile.cptepayorlst.Count;
                l_oFile.payecount = l_oFile.payelst.Count; l_oFile.cptepayecount = l_oFile.cptepayelst.Count;
                p_lstParent.Add(l_oFile);
            }
        }

        /// <summary>Sets the named public fields of a caller's object.</summary>
        private static T Fill<T>(T p_oTarget, Dictionary<string, object> p_dicValues)
        {
            foreach (var l_oPair in p_dicValues)
                p_oTarget.GetType().GetField(l_oPair.Key).SetValue(p_oTarget, l_oPair.Value);
            return p_oTarget;
        }

        private static void AddOnce(List<string> p_lst, string p_strValue)
        {
            if (p_strValue != null && !p_lst.Contains(p_strValue)) p_lst.Add(p_strValue);
        }

        public void ParentDataList<TData>(ref int p_iTotalRecords, ref List<TData> p_lstData, object p_oParamsIn) where TData : new()
        {
            dynamic p_oParams = p_oParamsIn;
            dynamic l_oFlt = p_oParams.filter;
            StringBuilder l_sbWhere = new StringBuilder(" FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.FILE_ID = ?");
            List<object> l_lstValues = new List<object> { p_oParams.fileid };
            if (l_oFlt != null)
            {
                if (!string.IsNullOrEmpty(l_oFlt.searchtrn)) { l_sbWhere.Append(" AND DTSAFBANKFILECP.CTL_REF_TRANS LIKE ?"); l_lstValues.Add("%" + l_oFlt.searchtrn + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpayor)) { l_sbWhere.Append(" AND DTSAFBANKFILECP.DEBTOR_NAME LIKE ?"); l_lstValues.Add("%" + l_oFlt.searchpayor + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchaccount)) { l_sbWhere.Append(" AND DTSAFBANKFILECP.CTL_CPTDEBIT LIKE ?"); l_lstValues.Add("%" + l_oFlt.searchaccount + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpaye)) { l_sbWhere.Append(" AND DTSAFBANKFILECP.CREDITOR_NAME LIKE ?"); l_lstValues.Add("%" + l_oFlt.searchpaye + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.searchpayeaccount)) { l_sbWhere.Append(" AND DTSAFBANKFILECP.CTL_CPTCREDIT LIKE ?"); l_lstValues.Add("%" + l_oFlt.searchpayeaccount + "%"); }
                if (!string.IsNullOrEmpty(l_oFlt.where)) l_sbWhere.Append(l_oFlt.where);
            }
            p_iTotalRecords = (int)Num(Query("SELECT COUNT(*) AS NB" + l_sbWhere, l_lstValues.ToArray())[0], "NB");
            string l_strSort = p_oParams.sortedColumn == "REFERENCE" ? "CTL_REF_TRANS" : p_oParams.sortedColumn == "AMOUNT" ? "CTL_MONTANT" : p_oParams.sortedColumn == "DATEEXEC" ? "CTL_EXEC_DATE" : p_oParams.sortedColumn == "PAYOR" ? "DEBTOR_NAME" : p_oParams.sortedColumn == "PAYE" ? "CREDITOR_NAME" : p_oParams.sortedColumn;
            foreach (var l_dicRow in Query("SELECT *" + l_sbWhere + OrderAndPage(l_strSort, new[] { "CTL_REF_TRANS", "POSITION", "CTL_MONTANT", "CTL_EXEC_DATE", "DEBTOR_NAME", "CREDITOR_NAME" }, "CTL_REF_TRANS", p_oParams.sortOrder, p_oParams.pageSize, p_oParams.currentPage), l_lstValues.ToArray()))
            {
                p_lstData.Add(Fill(new TData(), new Dictionary<string, object>
                {
                    ["fileid"] = Str(l_dicRow, "FILE_ID"),
                    ["position"] = (int)Num(l_dicRow, "POSITION"),
                    ["hpnum"] = Str(l_dicRow, "HPNUM"),
                    ["afanoid"] = (int)Num(l_dicRow, "AFANOID"),
                    ["ctlreftrans"] = Str(l_dicRow, "CTL_REF_TRANS"),
                    ["debtorname"] = Str(l_dicRow, "DEBTOR_NAME"),
                    ["ctlcptdebit"] = Str(l_dicRow, "CTL_CPTDEBIT"),
                    ["creditorname"] = Str(l_dicRow, "CREDITOR_NAME"),
                    ["ctlcptcredit"] = Str(l_dicRow, "CTL_CPTCREDIT"),
                    ["creditorcountry"] = Str(l_dicRow, "CREDITOR_COUNTRY"),
                    ["creditorbankcountry"] = Str(l_dicRow, "CREDITOR_BANK_COUNTRY"),
                    ["ctlexecdate"] = Str(l_dicRow, "CTL_EXEC_DATE"),
                    ["ctlmontant"] = Str(l_dicRow, "CTL_MONTANT"),
                    ["ctldevise"] = Str(l_dicRow, "CTL_DEVISE"),
                    ["ctlurgent"] = (int)Num(l_dicRow, "CTL_URGENT"),
                    ["feesimputation"] = Str(l_dicRow, "FEES_IMPUTATION"),
                    ["creditormotif"] = Str(l_dicRow, "CREDITOR_MOTIF"),
                    ["motifeco"] = Str(l_dicRow, "MOTIF_ECO")
                }));
            }
        }

        public void ChildList<TChild>(ref int p_iTotalRecords, ref List<TChild> p_lstChild, object p_oParamsIn, string p_strFileId) where TChild : new()
        {
            dynamic p_oParams = p_oParamsIn;
            StringBuilder l_sbWhere = new StringBuilder(" FROM DTSAFBANKFILE WHERE DTSAFBANKFILE.FILE_ID_CHILDOF = ?");
            List<object> l_lstValues = new List<object> { p_strFileId };
            if (p_oParams.filter != null && !string.IsNullOrEmpty(p_oParams.filter.where)) l_sbWhere.Append(p_oParams.filter.where);
            p_iTotalRecords = (int)Num(Query("SELECT COUNT(*) AS NB" + l_sbWhere, l_lstValues.ToArray())[0], "NB");
            string l_strSort = p_oParams.sortedColumn == "ID" ? "FILE_ID" : p_oParams.sortedColumn == "DATEGEN" ? "DATECREA" : p_oParams.sortedColumn;
            foreach (var l_dicRow in Query("SELECT DTSAFBANKFILE.FILE_ID, DTSAFBANKFILE.DATECREA, DTSAFBANKFILE.STATUS, DTSAFBANKFILE.FMTFORMAT, (SELECT COUNT(*) FROM DTSAFBANKFILEREJ R WHERE R.REJ_FILE_ID = DTSAFBANKFILE.FILE_ID) AS NBRTRN"
                + l_sbWhere + OrderAndPage(l_strSort, new[] { "FILE_ID", "DATECREA", "STATUS", "NBRTRN" }, "DATECREA", p_oParams.sortOrder, p_oParams.pageSize, p_oParams.currentPage), l_lstValues.ToArray()))
            {
                p_lstChild.Add(Fill(new TChild(), new Dictionary<string, object>
                {
                    ["fileid"] = Str(l_dicRow, "FILE_ID"),
                    ["datecrea"] = Str(l_dicRow, "DATECREA"),
                    ["status"] = (int)Num(l_dicRow, "STATUS"),
                    ["nbrtrn"] = Num(l_dicRow, "NBRTRN"),
                    ["format"] = Str(l_dicRow, "FMTFORMAT"),
                    ["payorlst"] = new List<string>(), ["cptelst"] = new List<string>(), ["execdatelst"] = new List<string>(), ["amountlst"] = new List<string>()
                }));
            }
        }

        /// <summary>Drops the file out of its workflow: status 24 with the cause.</summary>
        public void DropOut(string p_strFileId, string p_strCause)
        {
            if (Query("SELECT STATUS FROM DTSAFBANKFILE WHERE FILE_ID = ?", p_strFileId).Count == 0) throw new Exception("File [" + p_strFileId + "] not found.");
            Query("UPDATE DTSAFBANKFILE SET STATUS = 24, ERROR = ?, STATUS_DATE = ?, STATUS_USER_CODE = ? WHERE FILE_ID = ?", p_strCause ?? "", DateTime.Now, UserName ?? "", p_strFileId);
        }

        /// <summary>Deletes a linked (child) file and the links of its transactions.</summary>
        public void DelLinkFile(string p_strFileId)
        {
            if (Query("SELECT 1 AS X FROM DTSAFBANKFILE WHERE FILE_ID = ? AND FILE_ID_CHILDOF IS NOT NULL", p_strFileId).Count == 0) throw new Exception("Linked file [" + p_strFileId + "] not found.");
            Query("DELETE FROM DTSAFBANKFILEREJ WHERE REJ_FILE_ID = ?", p_strFileId);
            Query("DELETE FROM DTSAFBANKFILE WHERE FILE_ID = ?", p_strFileId);
        }

        /// <summary>Creates a linked (child) file holding the given transactions of one parent file.</summary>
        public string GenLinkFile<TTrnId>(List<TTrnId> p_lstTrn)
        {
            if (p_lstTrn == null || p_lstTrn.Count == 0) throw new Exception("No transaction to link.");
            string l_strParent = ((dynamic)p_lstTrn[0]).fileid;
            var l_lstParent = Query("SELECT VPNAME, FMTFAMTYPE, FMTFORMAT, IDWF FROM DTSAFBANKFILE WHERE FILE_ID = ?", l_strParent);
            if (l_lstParent.Count == 0) throw new Exception("File [" + l_strParent + "] not found.");
            foreach (dynamic l_oTrn in p_lstTrn)
                if ((string)l_oTrn.fileid != l_strParent) throw new Exception("Transactions of several files cannot be linked together.");
            string l_strLinkId = Guid.NewGuid().ToString().ToUpper();
            Query("INSERT INTO DTSAFBANKFILE (FILE_ID, STATUS, DATECREA, VPNAME, FMTFAMTYPE, FMTFORMAT, IDWF, FILE_ID_CHILDOF) VALUES (?, 0, ?, ?, ?, ?, ?, ?)",
                l_strLinkId, DateTime.Now, Str(l_lstParent[0], "VPNAME"), Str(l_lstParent[0], "FMTFAMTYPE"), Str(l_lstParent[0], "FMTFORMAT"), l_lstParent[0]["IDWF"], l_strParent);
            foreach (dynamic l_oTrn in p_lstTrn)
                Query("INSERT INTO DTSAFBANKFILEREJ (REJ_FILE_ID, FILE_ID, POSITION, HPNUM) VALUES (?, ?, ?, ?)", l_strLinkId, (string)l_oTrn.fileid, (int)l_oTrn.position, (string)l_oTrn.hpnum);
            return l_strLinkId;
        }

        /// <summary>The file's transactions as a plain text report in a temporary file; returns its path.</summary>
        public string Edition(string p_strFileId, string p_strWorkgroup)
        {
            var l_lstFile = Query("SELECT FILE_ID, FILEORINAME, FMTFORMAT, STATUS FROM DTSAFBANKFILE WHERE FILE_ID = ?", p_strFileId);
            if (l_lstFile.Count == 0) throw new Exception("File [" + p_strFileId + "] not found.");
            StringBuilder l_sbReport = new StringBuilder("FILE " + p_strFileId + " " + Str(l_lstFile[0], "FILEORINAME") + " " + Str(l_lstFile[0], "FMTFORMAT") + " STATUS " + Str(l_lstFile[0], "STATUS") + "\r\n");
            foreach (var l_dicCp in Query("SELECT POSITION, HPNUM, CTL_REF_TRANS, DEBTOR_NAME, CTL_CPTDEBIT, CREDITOR_NAME, CTL_CPTCREDIT, CTL_EXEC_DATE, CTL_MONTANT, CTL_DEVISE, AFANOID FROM DTSAFBANKFILECP WHERE FILE_ID = ? ORDER BY POSITION, HPNUM", p_strFileId))
                l_sbReport.Append(string.Join(";", Str(l_dicCp, "POSITION"), Str(l_dicCp, "HPNUM"), Str(l_dicCp, "CTL_REF_TRANS"), Str(l_dicCp, "DEBTOR_NAME"), Str(l_dicCp, "CTL_CPTDEBIT"), Str(l_dicCp, "CREDITOR_NAME"),
                    Str(l_dicCp, "CTL_CPTCREDIT"), Str(l_dicCp, "CTL_EXEC_DATE"), Str(l_dicCp, "CTL_MONTANT"), Str(l_dicCp, "CTL_DEVISE"), Str(l_dicCp, "AFANOID")) + "\r\n");
            string l_strPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), p_strFileId + "_edition.txt");
            System.IO.File.WriteAllText(l_strPath, l_sbReport.ToString());
            return l_strPath;
        }

        /// <summary>
        /// Ends the file's workflow as its post-control treatment (POSTCTRL) says: 1 deposits the
        /// bank file (FILECONTENT, LZMA as stored) in the workflow's DISPOFOLDER (a relative folder
        /// under &lt;root&gt;\&lt;workgroup&gt;), 2 leaves it available in the database. The file ends
        /// deposited (15). Signature (0) and communication (3) also leave it in the database and end
        /// it deposited: the file is not handed to a signature or communication server.
        /// </summary>
        public void EndWorkFlow(string p_strFileId, string p_strWorkgroup, string p_strBkFileRoot)
        {
            var l_lstFile = Query("SELECT DTSAFBANKFILE.FILECONTENT, DTSAFBANKFILE.FILEORINAME, DTSPAYWORKFLOW.POSTCTRL, DTSPAYWORKFLOW.DISPOFOLDER FROM DTSAFBANKFILE, DTSPAYWORKFLOW WHERE DTSPAYWORKFLOW.IDWF = DTSAFBANKFILE.IDWF AND DTSAFBANKFILE.FILE_ID = ?", p_strFileId);
            if (l_lstFile.Count == 0) throw new Exception("File [" + p_strFileId + "] of a workflow not found.");
            long l_lPostCtrl = Num(l_lstFile[0], "POSTCTRL");
            if (l_lPostCtrl == 1)
            {
                string l_strDispo = (Str(l_lstFile[0], "DISPOFOLDER") ?? "").Replace('\\', '/');
                string l_strFolder = System.IO.Path.IsPathRooted(l_strDispo) ? l_strDispo : System.IO.Path.Combine(p_strBkFileRoot ?? "", p_strWorkgroup ?? "", l_strDispo.Trim('/', ' '));
                System.IO.Directory.CreateDirectory(l_strFolder);
                string l_strName = System.IO.Path.GetFileName((Str(l_lstFile[0], "FILEORINAME") ?? "").Replace('\\', '/'));
                string l_strTarget = System.IO.Path.Combine(l_strFolder, "[" + p_strFileId + "]" + l_strName);
                if (System.IO.File.Exists(l_strTarget)) System.IO.File.Delete(l_strTarget);
                Decompress((byte[])l_lstFile[0]["FILECONTENT"], l_strTarget);
            }
            Query("UPDATE DTSAFBANKFILE SET STATUS = 15, STATUS_DATE = ?, STATUS_USER_CODE = ? WHERE FILE_ID = ?", DateTime.Now, UserName ?? "", p_strFileId);
        }

        /// <summary>The stored bank file is LZMA: 5 property bytes, the length on 8 bytes, then the data (decoder created by name).</summary>
        private static void Decompress(byte[] p_arrData, string p_strTarget)
        {
            dynamic l_oDecoder = Activator.CreateInstance(Type.GetType("SevenZip.Compression.LZMA.Decoder, LZMA", true));
            using (var l_oIn = new System.IO.MemoryStream(p_arrData))
            using (var l_oOut = System.IO.File.Create(p_strTarget))
            {
                byte[] l_arrProps = new byte[5];
                l_oIn.Read(l_arrProps, 0, 5);
                byte[] l_arrLength = new byte[8];
                l_oIn.Read(l_arrLength, 0, 8);
                l_oDecoder.SetDecoderProperties(l_arrProps);
                l_oDecoder.Code(l_oIn, l_oOut, l_oIn.Length, BitConverter.ToInt64(l_arrLength, 0), null);
            }
        }

        /// <summary>
        /// Leaves out of the file the transactions the control found with an anomaly (their rows of
        /// DTSAFBANKFILECP with AFANOID not 0), then ends its workflow as EndWorkFlow does. The stored
        /// bank file itself is not rewritten.
        /// </summary>
        public void CleanAndEndWorkflow(string p_strFileId, string p_strWorkgroup, string p_strBkFileRoot)
        {
            if (Query("SELECT 1 AS X FROM DTSAFBANKFILE WHERE FILE_ID = ?", p_strFileId).Count == 0) throw new Exception("File [" + p_strFileId + "] not found.");
            Query("DELETE FROM DTSAFBANKFILECP WHERE FILE_ID = ? AND AFANOID <> 0", p_strFileId);
            EndWorkFlow(p_strFileId, p_strWorkgroup, p_strBkFileRoot);
        }

        /// <summary>
        /// Ends the workflow of each file whose transactions the linked file holds (DTSAFBANKFILEREJ),
        /// as EndWorkFlow does for one, then marks the linked file ended as they are (15).
        /// </summary>
        public void EndWorkFlowLinkFile(string p_strFileId, string p_strWorkgroup, string p_strBkFileRoot)
        {
            if (Query("SELECT 1 AS X FROM DTSAFBANKFILE WHERE FILE_ID = ? AND FILE_ID_CHILDOF IS NOT NULL", p_strFileId).Count == 0) throw new Exception("Linked file [" + p_strFileId + "] not found.");
            foreach (var l_dicFile in Query("SELECT DISTINCT FILE_ID FROM DTSAFBANKFILEREJ WHERE REJ_FILE_ID = ?", p_strFileId))
                EndWorkFlow(Str(l_dicFile, "FILE_ID"), p_strWorkgroup, p_strBkFileRoot);
            Query("UPDATE DTSAFBANKFILE SET STATUS = 15, STATUS_DATE = ?, STATUS_USER_CODE = ? WHERE FILE_ID = ?", DateTime.Now, UserName ?? "", p_strFileId);
        }

        /// <summary>
        /// Changes the urgency, execution date, fees imputation and economic motive of one
        /// transaction of the file as recorded (DTSAFBANKFILECP: CTL_URGENT, CTL_EXEC_DATE,
        /// FEES_IMPUTATION, MOTIF_ECO) and notes the change (DTSAFBANKFILECP_MODIF), the note keeping
        /// the values the transaction had before its first change. The bank file itself is not changed.
        /// </summary>
        public void ModifData(string p_strFileId, string p_strPos, string p_strHpNum, string p_strUrgent, string p_strFees, string p_strDateExec, string p_strEcoMotif)
        {
            int l_iPos = int.Parse(p_strPos);
            var l_lstTrn = Query("SELECT CTL_URGENT, CTL_EXEC_DATE, FEES_IMPUTATION, MOTIF_ECO FROM DTSAFBANKFILECP WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", p_strFileId, l_iPos, p_strHpNum);
            if (l_lstTrn.Count == 0)
                throw new Exception("Transaction [" + p_strPos + "/" + p_strHpNum + "] of file [" + p_strFileId + "] not found.");
            var l_lstFirst = Query("SELECT CTL_URGENT, CTL_EXEC_DATE, FEES_IMPUTATION, MOTIF_ECO FROM DTSAFBANKFILECP_MODIF WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ? LIMIT 1", p_strFileId, l_iPos, p_strHpNum);
            var l_dicOri = (l_lstFirst.Count > 0 ? l_lstFirst : l_lstTrn)[0];
            if (!string.IsNullOrEmpty(p_strUrgent))
                Query("UPDATE DTSAFBANKFILECP SET CTL_URGENT = ? WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", int.Parse(p_strUrgent), p_strFileId, l_iPos, p_strHpNum);
            if (!string.IsNullOrEmpty(p_strDateExec))
                Query("UPDATE DTSAFBANKFILECP SET CTL_EXEC_DATE = ? WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", DateTime.Parse(p_strDateExec, System.Globalization.CultureInfo.InvariantCulture), p_strFileId, l_iPos, p_strHpNum);
            if (!string.IsNullOrEmpty(p_strFees))
                Query("UPDATE DTSAFBANKFILECP SET FEES_IMPUTATION = ? WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", p_strFees, p_strFileId, l_iPos, p_strHpNum);
            if (!string.IsNullOrEmpty(p_strEcoMotif))
                Query("UPDATE DTSAFBANKFILECP SET MOTIF_ECO = ? WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", p_strEcoMotif, p_strFileId, l_iPos, p_strHpNum);
            Query("INSERT INTO DTSAFBANKFILECP_MODIF (FILE_ID, POSITION, HPNUM, MODIFDATE, CTL_URGENT, CTL_EXEC_DATE, FEES_IMPUTATION, MOTIF_ECO) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                p_strFileId, l_iPos, p_strHpNum, DateTime.Now, l_dicOri["CTL_URGENT"], l_dicOri["CTL_EXEC_DATE"], l_dicOri["FEES_IMPUTATION"], l_dicOri["MOTIF_ECO"]);
        }

        /// <summary>
        /// Puts back the urgency, execution date, fees imputation and economic motive the transaction
        /// had before its first change (kept on its change notes) and drops its change notes.
        /// </summary>
        public void ReinitData(string p_strFileId, string p_strPos, string p_strHpNum)
        {
            int l_iPos = int.Parse(p_strPos);
            if (Query("SELECT 1 AS X FROM DTSAFBANKFILECP WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", p_strFileId, l_iPos, p_strHpNum).Count == 0)
                throw new Exception("Transaction [" + p_strPos + "/" + p_strHpNum + "] of file [" + p_strFileId + "] not found.");
            var l_lstFirst = Query("SELECT CTL_URGENT, CTL_EXEC_DATE, FEES_IMPUTATION, MOTIF_ECO FROM DTSAFBANKFILECP_MODIF WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ? LIMIT 1", p_strFileId, l_iPos, p_strHpNum);
            if (l_lstFirst.Count == 0) return;
            Query("UPDATE DTSAFBANKFILECP SET CTL_URGENT = ?, CTL_EXEC_DATE = ?, FEES_IMPUTATION = ?, MOTIF_ECO = ? WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?",
                l_lstFirst[0]["CTL_URGENT"], l_lstFirst[0]["CTL_EXEC_DATE"], l_lstFirst[0]["FEES_IMPUTATION"], l_lstFirst[0]["MOTIF_ECO"], p_strFileId, l_iPos, p_strHpNum);
            Query("DELETE FROM DTSAFBANKFILECP_MODIF WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", p_strFileId, l_iPos, p_strHpNum);
        }
    }

    public class MANAGEFILE : ImplMANAGEFILE
    {
        public MANAGEFILE() { }

        public MANAGEFILE(System.Xml.XPath.XPathNavigator p_oNavWidget, string p_strProfile, string p_strInitCatalog, string p_strUser)
        {
            UserName = p_strUser;
        }
    }
    #endregion

    #region Import, batches, payment files
    public class REQUESTDATA : Dictionary<string, object> { }

    /// <summary>
    /// The posted flow as a plain XML file: &lt;Transactions&gt;&lt;Transaction&gt; with one element per field of
    /// the flow's Transaction objects (TransactionType, TransactionReference, TransactionAmount,
    /// DebtorAcctId, CreditorAcctId, ...). An XML flow is posted in the same form.
    /// </summary>
    public class APRUN : EngineObject
    {
        public void RunJsonToXml(string p_strIdJob, string p_strFile, ref string p_strPath, ref string p_strFileName)
        {
            Dictionary<string, object> l_dicFlow = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<Dictionary<string, object>>(System.IO.File.ReadAllText(p_strFile));
            object l_oTrns;
            if (l_dicFlow == null || !l_dicFlow.TryGetValue("Transaction", out l_oTrns) || !(l_oTrns is System.Collections.ArrayList))
                throw new Exception("The payment flow holds no Transaction list.");
            p_strPath = System.IO.Path.GetTempPath();
            p_strFileName = p_strPath + p_strIdJob + "_file.xml";
            System.Xml.Linq.XElement l_xRoot = new System.Xml.Linq.XElement("Transactions");
            foreach (Dictionary<string, object> l_dicTrn in (System.Collections.ArrayList)l_oTrns)
            {
                System.Xml.Linq.XElement l_xTrn = new System.Xml.Linq.XElement("Transaction");
                foreach (var l_oField in l_dicTrn)
                    l_xTrn.Add(new System.Xml.Linq.XElement(l_oField.Key, Convert.ToString(l_oField.Value, System.Globalization.CultureInfo.InvariantCulture)));
                l_xRoot.Add(l_xTrn);
            }
            new System.Xml.Linq.XDocument(l_xRoot).Save(p_strFileName);
        }

        /// <summary>
        /// One file per payment type, named ..._[CODE]_...: TREA (treasury) FT, SUPP (supplier) CO,
        /// DD (direct debit) PR; any other type keeps its own name, which the caller refuses.
        /// The files are joined by '?'.
        /// </summary>
        public string SplitXmlFile(string p_strPath, string p_strFileName, string p_strIdJob, string p_strMask, string p_strOption)
        {
            System.Xml.Linq.XDocument l_xFlow = System.Xml.Linq.XDocument.Load(p_strFileName);
            Dictionary<string, System.Xml.Linq.XElement> l_dicByType = new Dictionary<string, System.Xml.Linq.XElement>();
            List<string> l_lstFiles = new List<string>();
            foreach (System.Xml.Linq.XElement l_xTrn in l_xFlow.Root.Elements("Transaction"))
            {
                string l_strType = ((string)l_xTrn.Element("TransactionType") ?? "").Trim();
                string l_strCode = l_strType == "TREA" ? "FT" : l_strType == "SUPP" ? "CO" : l_strType == "DD" ? "PR" : l_strType;
                if (!l_dicByType.ContainsKey(l_strCode))
                {
                    l_dicByType[l_strCode] = new System.Xml.Linq.XElement("Transactions");
                    l_lstFiles.Add(l_strCode);
                }
                l_dicByType[l_strCode].Add(new System.Xml.Linq.XElement(l_xTrn));
            }
            if (l_lstFiles.Count == 0) throw new Exception("The payment flow holds no transaction.");
            for (int i = 0; i < l_lstFiles.Count; i++)
            {
                string l_strCode = l_lstFiles[i];
                l_lstFiles[i] = System.IO.Path.Combine(p_strPath, p_strIdJob + "_[" + l_strCode + "]_file.xml");
                new System.Xml.Linq.XDocument(l_dicByType[l_strCode]).Save(l_lstFiles[i]);
            }
            return string.Join("?", l_lstFiles);
        }
    }

    public class IMP : EngineObject
    {
        public string TypeImp { get; set; }
        public string ImpConfigFile { get; set; }
        public string ModeConfigFile { get; set; }
        public string IdJob { get; set; }
        public string FileOriFormat { get; set; }
        public string PayFlowMode { get; set; }
        public string PaySendFilePostGeneration { get; set; }

        /// <summary>
        /// Records the transactions of one split file as a new batch of the job's original file
        /// (DTSPAYORIFILE, DTSPAYBATCH, DTSPAYVIR at status 0). Direct debits are VIR_TYPE 6.
        /// </summary>
        public void RecordFromXmlFile(string p_strImpType, string p_strLevel, string p_strFile, ref int p_iNbInsert)
        {
            System.Xml.Linq.XDocument l_xFlow = System.Xml.Linq.XDocument.Load(p_strFile);
            if (Query("SELECT IDFILE FROM DTSPAYORIFILE WHERE IDJOB = ?", IdJob).Count == 0)
                Query("INSERT INTO DTSPAYORIFILE (IDJOB, RECDATE) VALUES (?, ?)", IdJob, DateTime.Now);
            long l_lIdFile = Num(Query("SELECT MIN(IDFILE) AS IDFILE FROM DTSPAYORIFILE WHERE IDJOB = ?", IdJob)[0], "IDFILE");
            long l_lIdBatch = Num(Query("SELECT COALESCE(MAX(ID), 0) + 1 AS IDBATCH FROM (SELECT IDBATCH AS ID FROM DTSPAYBATCH UNION ALL SELECT IDBATCH FROM DTSPAYVIR) T")[0], "IDBATCH");
            Query("INSERT INTO DTSPAYBATCH (IDBATCH, IDFILE, IMPTYPE) VALUES (?, ?, ?)", l_lIdBatch, l_lIdFile, p_strImpType);
            p_iNbInsert = 0;
            foreach (System.Xml.Linq.XElement l_xTrn in l_xFlow.Root.Elements("Transaction"))
            {
                string l_strExecDate = (string)l_xTrn.Element("TransactionExecutionDate");
                Query("INSERT INTO DTSPAYVIR (IDBATCH, VPNAME, REFERENCE, AMOUNT, ACCT_FROM, ACCT_TO, VIR_TYPE, STATUS, STATUS_DATE, OP_DATE, CURRENCY, DEBTOR_NAME, CREDITOR_NAME, DEBTOR_BIC, URGENT, MOTIF) VALUES (?, ?, ?, ?, ?, ?, ?, 0, ?, ?, ?, ?, ?, ?, ?, ?)",
                    l_lIdBatch, EntityName ?? "", (string)l_xTrn.Element("TransactionReference"),
                    decimal.Parse((string)l_xTrn.Element("TransactionAmount") ?? "0", System.Globalization.CultureInfo.InvariantCulture),
                    (string)l_xTrn.Element("DebtorAcctId"), (string)l_xTrn.Element("CreditorAcctId"), p_strImpType == "prelev" ? 6 : 1, DateTime.Now,
                    string.IsNullOrEmpty(l_strExecDate) ? null : (object)DateTime.Parse(l_strExecDate, System.Globalization.CultureInfo.InvariantCulture),
                    (string)l_xTrn.Element("TransactionTransfertCurrency"), (string)l_xTrn.Element("DebtorName"), (string)l_xTrn.Element("CreditorName"),
                    (string)l_xTrn.Element("DebtorAgentBIC"), (string)l_xTrn.Element("TransactionUrgentIndicator") == "1" ? 1 : 0, (string)l_xTrn.Element("TransactionReason"));
                p_iNbInsert++;
            }
        }

        /// <summary>Nothing to add to the posted transactions here.</summary>
        public void Enrichment(string p_strImpType, long p_lIdBatch, string p_str1, string p_str2, string p_str3, string p_str4, ref string p_strOut)
        {
            p_strOut = "";
        }

        /// <summary>The batch must exist; its transactions pass as they are.</summary>
        public void Check(string p_strImpType, long p_lIdBatch, object p_o1, object p_o2, string p_strLevel, object p_o3)
        {
            if (Query("SELECT IDBATCH FROM DTSPAYBATCH WHERE IDBATCH = ? AND IMPTYPE = ?", p_lIdBatch, p_strImpType).Count == 0)
                throw new Exception("Batch [" + p_lIdBatch + "] of type [" + p_strImpType + "] not found.");
        }
    }

    /// <summary>
    /// New batch, remittance and file numbers follow every number still in use, also in the rows
    /// the worker's purge leaves (DTSPAYVIR, DTSPAYSTATUS_REMISE, DTSPAYCORRID).
    /// One remittance (DTSPAYREMISE) per batch, so per payment type: created at status 1 with its
    /// transactions at 6, made available at 2, generated at 5 with its transactions at 8. The
    /// payment file (DTSPAYGENFILE.FILEDATA) is a plain text file, one line per transaction.
    /// </summary>
    public class CONSTITUTE : EngineObject
    {
        public void CreateRemise(string p_strImpType, long p_lIdBatch, object p_oOptions, ref int p_iOutput)
        {
            p_iOutput = 0;
            if (Query("SELECT IDTRSVIR FROM DTSPAYVIR WHERE IDBATCH = ? AND IDREMISE IS NULL", p_lIdBatch).Count == 0) return;
            long l_lIdRemise = Num(Query("SELECT COALESCE(MAX(ID), 0) + 1 AS IDREMISE FROM (SELECT IDREMISE AS ID FROM DTSPAYREMISE UNION ALL SELECT IDREMISE FROM DTSPAYSTATUS_REMISE UNION ALL SELECT IDREMISE FROM DTSPAYCORRID) T")[0], "IDREMISE");
            Query("INSERT INTO DTSPAYREMISE (IDREMISE, LIB_REMISE, STATUS) VALUES (?, ?, 1)", l_lIdRemise, p_strImpType.ToUpperInvariant() + " " + p_lIdBatch);
            Query("INSERT INTO DTSPAYSTATUS_REMISE (IDREMISE, STATUS, STATUS_DATE) VALUES (?, 1, ?)", l_lIdRemise, DateTime.Now);
            Query("UPDATE DTSPAYVIR SET IDREMISE = ?, STATUS = 6, STATUS_DATE = ? WHERE IDBATCH = ? AND IDREMISE IS NULL", l_lIdRemise, DateTime.Now, p_lIdBatch);
            p_iOutput = 1;
        }

        public void AvailableRmForGen(string p_strImpType, long p_lIdBatch, object p_oOptions, ref object p_oData)
        {
            foreach (var l_dicRow in Query("SELECT IDREMISE FROM DTSPAYREMISE WHERE STATUS = 1 AND IDREMISE IN (SELECT IDREMISE FROM DTSPAYVIR WHERE IDBATCH = ?)", p_lIdBatch))
            {
                Query("UPDATE DTSPAYREMISE SET STATUS = 2 WHERE IDREMISE = ?", l_dicRow["IDREMISE"]);
                Query("INSERT INTO DTSPAYSTATUS_REMISE (IDREMISE, STATUS, STATUS_DATE) VALUES (?, 2, ?)", l_dicRow["IDREMISE"], DateTime.Now);
            }
        }

        public void GeneratePayFile(string p_strImpType, bool p_bAuto, string p_strIdJob)
        {
            var l_lstTrn = Query("SELECT DTSPAYVIR.IDTRSVIR, DTSPAYVIR.IDREMISE, DTSPAYVIR.REFERENCE, DTSPAYVIR.AMOUNT, DTSPAYVIR.CURRENCY, DTSPAYVIR.ACCT_FROM, DTSPAYVIR.ACCT_TO, DTSPAYREMISE.LIB_REMISE"
                + " FROM DTSPAYVIR, DTSPAYREMISE, DTSPAYBATCH, DTSPAYORIFILE WHERE DTSPAYREMISE.IDREMISE = DTSPAYVIR.IDREMISE AND DTSPAYREMISE.STATUS = 2 AND DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH"
                + " AND DTSPAYBATCH.IMPTYPE = ? AND DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE AND DTSPAYORIFILE.IDJOB = ? ORDER BY DTSPAYVIR.IDREMISE, DTSPAYVIR.IDTRSVIR", p_strImpType, p_strIdJob);
            if (l_lstTrn.Count == 0) return;
            StringBuilder l_sbFile = new StringBuilder("REMITTANCE;REFERENCE;AMOUNT;CURRENCY;DEBTOR_ACCOUNT;CREDITOR_ACCOUNT\r\n");
            foreach (var l_dicTrn in l_lstTrn)
                l_sbFile.Append(string.Join(";", Str(l_dicTrn, "LIB_REMISE"), Str(l_dicTrn, "REFERENCE"), Str(l_dicTrn, "AMOUNT"), Str(l_dicTrn, "CURRENCY"), Str(l_dicTrn, "ACCT_FROM"), Str(l_dicTrn, "ACCT_TO")) + "\r\n");
            long l_lIdFic = Num(Query("SELECT COALESCE(MAX(ID), 0) + 1 AS IDFIC FROM (SELECT IDFIC AS ID FROM DTSPAYGENFILE UNION ALL SELECT IDFIC FROM DTSPAYCORRID) T")[0], "IDFIC");
            Query("INSERT INTO DTSPAYGENFILE (IDFIC, IDJOB, RECDATE, FILESTATUS, FILEDATA) VALUES (?, ?, ?, 0, ?)", l_lIdFic, p_strIdJob, DateTime.Now, Encoding.UTF8.GetBytes(l_sbFile.ToString()));
            List<object> l_lstRemises = new List<object>();
            foreach (var l_dicTrn in l_lstTrn)
            {
                Query("INSERT INTO DTSPAYCORRID (IDFIC, IDREMISE, IDTRSVIR, REFERENCE) VALUES (?, ?, ?, ?)", l_lIdFic, l_dicTrn["IDREMISE"], l_dicTrn["IDTRSVIR"], Str(l_dicTrn, "REFERENCE"));
                Query("UPDATE DTSPAYVIR SET STATUS = 8, STATUS_DATE = ? WHERE IDTRSVIR = ?", DateTime.Now, l_dicTrn["IDTRSVIR"]);
                if (!l_lstRemises.Contains(l_dicTrn["IDREMISE"])) l_lstRemises.Add(l_dicTrn["IDREMISE"]);
            }
            foreach (object l_oRemise in l_lstRemises)
            {
                Query("UPDATE DTSPAYREMISE SET STATUS = 5 WHERE IDREMISE = ?", l_oRemise);
                Query("INSERT INTO DTSPAYSTATUS_REMISE (IDREMISE, STATUS, STATUS_DATE) VALUES (?, 5, ?)", l_oRemise, DateTime.Now);
            }
        }
    }

    public class RULES : EngineObject
    {
        /// <summary>Looks the transaction reference up among the imported transactions; JSON as TrnRefData.</summary>
        public string CheckTrnRef<TConnection>(string p_strReference, ref TConnection p_oConnection)
        {
            dynamic l_oConn = p_oConnection;
            dynamic l_oCmd = Activator.CreateInstance(Type.GetType("ADODB.Command, ADODB", true));
            l_oCmd.ActiveConnection = l_oConn;
            l_oCmd.CommandText = "SELECT DTSPAYVIR.IDTRSVIR, DTSPAYVIR.STATUS, DTSPAYORIFILE.IDJOB FROM DTSPAYVIR, DTSPAYBATCH, DTSPAYORIFILE WHERE DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE AND DTSPAYVIR.REFERENCE = ? AND DTSPAYVIR.VPNAME = ?";
            dynamic l_oParam = l_oCmd.CreateParameter(); l_oParam.Value = p_strReference ?? ""; l_oCmd.Parameters.Append(l_oParam);
            l_oParam = l_oCmd.CreateParameter(); l_oParam.Value = EntityName ?? ""; l_oCmd.Parameters.Append(l_oParam);
            object l_oAffected;
            dynamic l_oRst = l_oCmd.Execute(out l_oAffected);
            List<string> l_lstFound = new List<string>();
            while (!l_oRst.EOF)
            {
                l_lstFound.Add("{\"IdJob\":\"" + ((object)l_oRst["IDJOB"]).ToString().Trim() + "\",\"IdTransaction\":\"" + ((object)l_oRst["IDTRSVIR"]).ToString().Trim() + "\",\"Status\":\"" + ((object)l_oRst["STATUS"]).ToString().Trim() + "\"}");
                l_oRst.MoveNext();
            }
            l_oRst.Close();
            return "{\"TransactionReference\":" + new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(p_strReference ?? "") + ",\"TransactionFound\":" + (l_lstFound.Count > 0 ? "true" : "false") + ",\"TransactionList\":[" + string.Join(",", l_lstFound) + "]}";
        }
    }
    #endregion

    #region Controls, bank APIs, beneficiaries
    public class CTRLPAY : EngineObject
    {
        public void CtrlTrn(string p_strFileId, string p_strRule, ref bool p_bCanceling)
        {
            // Rule 2, the local black list of third parties, is kept by BENEFICIARY (DTSPAYMENT.Beneficiary.cs).
            // The engine's other rules (transaction risk rules) are not evaluated here: they pass, with no anomaly.
            if (p_strRule != "2") return;
            if (new BENEFICIARY { DsnFi = DsnFi, DsnFiType = DsnFiType, EntityName = EntityName }.CtrlBlackList(p_strFileId)) p_bCanceling = true;
        }
        /// <summary>
        /// The provider's server is not reached: the managed file's transactions pass its control
        /// with no anomaly, as the rules CtrlTrn does not evaluate, and p_bCanceling stays as it is.
        /// </summary>
        public void CtrlTrnByTrustpair(string p_strMode, string p_strBearerToken, string p_strFileId, ref bool p_bCanceling, string p_strIdJob)
        {
            CtrlFileByProvider(p_strFileId);
        }

        /// <summary>The control was answered at once: no further try.</summary>
        public bool FollowCtrlPayByTrustpair(string p_strMode, string p_strBearerToken, string p_strFileId, string p_strIdJob, ref bool p_bCanceling, bool p_bLastTry)
        {
            return false;
        }

        /// <summary>
        /// Keeps the posted JSON flow's transactions (its Transaction list) as the job's DTSAFDATA
        /// rows: ELMNTID its TransactionReference, answered valid at once, RESPONSEID
        /// &lt;idjob&gt;-&lt;position&gt;. A relaunch posts them again.
        /// </summary>
        public void PostValidPayByTrustpair(string p_strMode, string p_strBearerToken, string p_strFile, string p_strIdJob)
        {
            System.Collections.ArrayList l_lstTrn = FlowTransactions(System.IO.File.ReadAllText(p_strFile));
            Query("DELETE FROM DTSAFDATA WHERE IDJOB = ?", p_strIdJob);
            for (int i = 0; i < l_lstTrn.Count; i++)
            {
                object l_oRef;
                ((Dictionary<string, object>)l_lstTrn[i]).TryGetValue("TransactionReference", out l_oRef);
                Query("INSERT INTO DTSAFDATA (IDJOB, ELMNTID, ELMNTSTATUS, ELMNTSTATUSDATE, RESPONSEID) VALUES (?, ?, 'valid', ?, ?)",
                    p_strIdJob, Convert.ToString(l_oRef ?? "", System.Globalization.CultureInfo.InvariantCulture), DateTime.Now, p_strIdJob + "-" + (i + 1));
            }
        }

        /// <summary>The pending transactions of the ids given (comma-separated) are answered valid.</summary>
        public void FollowValidPayByTrustpair(string p_strMode, string p_strBearerToken, string p_strCid, string p_strIdJob)
        {
            foreach (string l_strCid in (p_strCid ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Query("UPDATE DTSAFDATA SET ELMNTSTATUS = 'valid', ELMNTSTATUSDATE = ? WHERE IDJOB = ? AND RESPONSEID = ? AND ELMNTSTATUS = 'pending'", DateTime.Now, p_strIdJob, l_strCid.Trim());
        }

        /// <summary>As CtrlTrnByTrustpair: no anomaly.</summary>
        public void CtrlTrnBySisId(string p_strMode, string p_strBearerToken, string p_strFileId, ref bool p_bCanceling, string p_strIdJob)
        {
            CtrlFileByProvider(p_strFileId);
        }

        /// <summary>
        /// The posted flow (the job's REQUEST file) with each transaction's TransactionStatus and
        /// TransactionStatusDate, once every one is answered; empty while one is still pending.
        /// </summary>
        public string ResponseFlowByTrustpair(string p_strIdJob)
        {
            var l_lstRows = Query("SELECT RESPONSEID, ELMNTSTATUS, ELMNTSTATUSDATE FROM DTSAFDATA WHERE IDJOB = ?", p_strIdJob);
            var l_lstJob = Query("SELECT REQUEST FROM DTSAFJOB WHERE IDJOB = ?", p_strIdJob);
            if (l_lstRows.Count == 0 || l_lstJob.Count == 0 || l_lstRows.Exists(r => Str(r, "ELMNTSTATUS") == "pending")) return "";
            System.Web.Script.Serialization.JavaScriptSerializer l_oJson = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            object l_oFile;
            if (!l_oJson.Deserialize<Dictionary<string, object>>(Str(l_lstJob[0], "REQUEST")).TryGetValue("file", out l_oFile) || l_oFile == null) return "";
            string l_strFlow;
            using (var l_oZip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(Convert.FromBase64String((string)l_oFile)), System.IO.Compression.CompressionMode.Decompress))
            using (var l_oReader = new System.IO.StreamReader(l_oZip, Encoding.UTF8, true))
                l_strFlow = l_oReader.ReadToEnd();
            System.Collections.ArrayList l_lstTrn = FlowTransactions(l_strFlow);
            for (int i = 0; i < l_lstTrn.Count; i++)
            {
                var l_dicRow = l_lstRows.Find(r => Str(r, "RESPONSEID") == p_strIdJob + "-" + (i + 1));
                if (l_dicRow == null) return "";
                ((Dictionary<string, object>)l_lstTrn[i])["TransactionStatus"] = Str(l_dicRow, "ELMNTSTATUS");
                ((Dictionary<string, object>)l_lstTrn[i])["TransactionStatusDate"] = Str(l_dicRow, "ELMNTSTATUSDATE");
            }
            return l_oJson.Serialize(new Dictionary<string, object> { ["Transaction"] = l_lstTrn });
        }

        /// <summary>The Transaction list of a JSON payment flow.</summary>
        private static System.Collections.ArrayList FlowTransactions(string p_strFlow)
        {
            Dictionary<string, object> l_dicFlow = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<Dictionary<string, object>>(p_strFlow);
            object l_oTrns;
            if (l_dicFlow == null || !l_dicFlow.TryGetValue("Transaction", out l_oTrns) || !(l_oTrns is System.Collections.ArrayList))
                throw new Exception("The payment flow holds no Transaction list.");
            return (System.Collections.ArrayList)l_oTrns;
        }

        /// <summary>A provider controls a managed file: the file must exist.</summary>
        private void CtrlFileByProvider(string p_strFileId)
        {
            if (Query("SELECT FILE_ID FROM DTSAFBANKFILE WHERE FILE_ID = ?", p_strFileId).Count == 0)
                throw new Exception("Bank file [" + p_strFileId + "] not found.");
        }

        /// <summary>Deletes the control jobs of a quoted list ('id1','id2').</summary>
        public void DeleteAfJob(string p_strQuotedIds)
        {
            string l_strList = (p_strQuotedIds ?? "").Trim();
            if (l_strList.Length < 2) return;
            string[] l_arrIds = l_strList.Substring(1, l_strList.Length - 2).Split(new[] { "','" }, StringSplitOptions.None);
            for (int i = 0; i < l_arrIds.Length; i++) l_arrIds[i] = l_arrIds[i].Replace("''", "'");
            Query("DELETE FROM DTSAFJOB WHERE IDJOB IN (" + string.Join(",", Array.ConvertAll(l_arrIds, x => "?")) + ")", Array.ConvertAll(l_arrIds, x => (object)x));
        }

        /// <summary>As FollowCtrlPayByTrustpair: no further try.</summary>
        public bool FollowCtrlPayBySisId(string p_strMode, string p_strBearerToken, string p_strFileId, string p_strIdJob, ref bool p_bCanceling, bool p_bLastTry)
        {
            return false;
        }
    }

    /// <summary>
    /// Bank APIs: the banks are those of dtspay_bankapi.xml in the install path (registry
    /// HKLM\SOFTWARE\XRT\Common INSTALLPATH), each &lt;bankapi code desc secu url clientid&gt;; url is the
    /// bank's API server (stubs/BankApiServer plays it): POST url+"token" gives the access token,
    /// POST url+"otp" exchanges the data the bank sent back for the one-time-password page and its
    /// authorization, POST url+"payinit" / url+"payvalid" send an instant payment and its validation.
    /// A bank's HTTP error becomes an exception holding the bank's answer.
    /// </summary>
    public class BANKAPI : EngineObject
    {
        private static System.Xml.Linq.XElement[] Banks()
        {
            string l_strInstallPath = "";
            using (Microsoft.Win32.RegistryKey l_oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\Common"))
                if (l_oKey != null) l_strInstallPath = (string)l_oKey.GetValue("INSTALLPATH") ?? "";
            return System.Linq.Enumerable.ToArray(System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(l_strInstallPath, "dtspay_bankapi.xml")).Root.Elements("bankapi"));
        }

        private static System.Xml.Linq.XElement Bank(string p_strBank)
        {
            foreach (System.Xml.Linq.XElement l_xBank in Banks())
                if (string.Equals((string)l_xBank.Attribute("code"), p_strBank, StringComparison.OrdinalIgnoreCase)) return l_xBank;
            throw new Exception("Bank API [" + p_strBank + "] is not configured.");
        }

        /// <summary>Posts the form to the bank's API server, returns its JSON answer.</summary>
        private static Dictionary<string, object> Post(System.Xml.Linq.XElement p_xBank, string p_strPath, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            string l_strUrl = (string)p_xBank.Attribute("url");
            using (System.Net.WebClient l_oClient = new System.Net.WebClient())
            {
                byte[] l_arrRep;
                try
                {
                    l_arrRep = l_oClient.UploadValues(l_strUrl + (l_strUrl.EndsWith("/") ? "" : "/") + p_strPath, "POST", p_oForm);
                }
                catch (System.Net.WebException l_oExc) when (l_oExc.Response != null)
                {
                    using (System.IO.StreamReader l_oReader = new System.IO.StreamReader(l_oExc.Response.GetResponseStream()))
                        throw new Exception("Bank API [" + (string)p_xBank.Attribute("code") + "] " + p_strPath + ": " + l_oExc.Message + " " + l_oReader.ReadToEnd(), l_oExc);
                }
                return new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(l_arrRep));
            }
        }

        public string GetListBank()
        {
            List<Dictionary<string, string>> l_lstBanks = new List<Dictionary<string, string>>();
            foreach (System.Xml.Linq.XElement l_xBank in Banks())
                l_lstBanks.Add(new Dictionary<string, string> { ["code"] = (string)l_xBank.Attribute("code"), ["desc"] = (string)l_xBank.Attribute("desc"), ["secu"] = (string)l_xBank.Attribute("secu") });
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(l_lstBanks);
        }

        public string InitBankApiToken(string p_strBank)
        {
            System.Xml.Linq.XElement l_xBank = Bank(p_strBank);
            return (string)Post(l_xBank, "token", new System.Collections.Specialized.NameValueCollection { { "grant_type", "client_credentials" }, { "client_id", (string)l_xBank.Attribute("clientid") } })["access_token"];
        }

        public void GetOtpInfo(string p_strBank, string p_strData, ref string p_strOtpUrl, ref object p_oAuthentication, string p_strSaveUrl)
        {
            System.Xml.Linq.XElement l_xBank = Bank(p_strBank);
            Dictionary<string, object> l_dicRep = Post(l_xBank, "otp", new System.Collections.Specialized.NameValueCollection { { "data", p_strData }, { "client_id", (string)l_xBank.Attribute("clientid") }, { "redirecturladdon", p_strSaveUrl ?? "" } });
            p_strOtpUrl = (string)l_dicRep["otpurl"];
            ((REQUESTDATA)p_oAuthentication)["Authorization"] = (string)l_dicRep["authorization"];
        }

        /// <summary>Sends the transaction (base64 JSON) with the code the widget holds; returns the bank's answer (JSON: the payment's authorization).</summary>
        public string SendPayInitRequest(string p_strBank, string p_strCode, object p_oTrn, string p_strRedirectUrlAddon)
        {
            System.Xml.Linq.XElement l_xBank = Bank(p_strBank);
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Post(l_xBank, "payinit", new System.Collections.Specialized.NameValueCollection { { "code", p_strCode }, { "trn", Convert.ToString(p_oTrn) }, { "client_id", (string)l_xBank.Attribute("clientid") }, { "redirecturladdon", p_strRedirectUrlAddon ?? "" } }));
        }

        /// <summary>Validates the payment initiated with that authorization; returns the bank's answer (JSON: created, desc, opeid).</summary>
        public string SendPayValidRequest(string p_strBank, string p_strAuth, object p_oTrn)
        {
            System.Xml.Linq.XElement l_xBank = Bank(p_strBank);
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Post(l_xBank, "payvalid", new System.Collections.Specialized.NameValueCollection { { "auth", p_strAuth }, { "trn", Convert.ToString(p_oTrn) }, { "client_id", (string)l_xBank.Attribute("clientid") } }));
        }
    }

    // Workflows (DTSPAYWORKFLOW) and control procedures (DTSPAYPROC): STATUS 1 is active.
    public class WORKFLOW : EngineObject
    {
        public int CountInactive() { return Convert.ToInt32(Query("SELECT COUNT(*) AS NB FROM DTSPAYWORKFLOW WHERE STATUS = ?", 0)[0]["NB"]); }
    }

    public class CTRLPROC : EngineObject
    {
        public int CountInactive() { return Convert.ToInt32(Query("SELECT COUNT(*) AS NB FROM DTSPAYPROC WHERE STATUS = ?", 0)[0]["NB"]); }
    }
    #endregion
}
