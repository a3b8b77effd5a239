/*
 * Defines the data shapes that the OPESTMT partial class uses for notification, transaction and
 * detail queries, plus one filter class that turns transaction-list conditions into SQL. Each
 * query family has three parts: a filter class whose fields all start null or false, a params
 * class that wraps it with sort column, sort order, page size, current page and a count flag, and
 * result row classes. TransactionList_Filter first checks raw condition values in Validate. For
 * fields that isCustomCondition does not name, ToDBColumn maps the field to a column and SqlType.
 * For the four fields it does name, GenerateCustomCondition builds a complete WHERE fragment.
 * Those fragments expect an outer row aliased ENTRY and read the DTSACCTNTF_ENTRYDETAILS table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Sage.SCDTSCommonLib;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        #region Operation Consolidated Notification
        /// <summary>
        /// Filter for the consolidated notification queries. Every field starts null, or false for
        /// bMatchExactAccount, so an unset criterion stays distinct from an empty string. Singular
        /// and list forms sit side by side for origin/entities, bank/banks and group/groups, and
        /// this class imposes no rule on which of a pair is filled.
        /// </summary>
        public class sqlfilternotif
        {
            public string origin = null;
            public List<string> entities = null;
            public string bank = null;
            public List<string> banks = null;
            public string group = null;
            public List<string> groups = null;
            public string account = null;
            public string accountcurr = null;
            /// <summary>
            /// Plain bool with a false default, so leaving it unset behaves the same as asking for
            /// a non-exact account match.
            /// </summary>
            public bool bMatchExactAccount = false;
            public string description = null;
            public string type = null;
            public string searchdatefrom = null;
            public string searchdateto = null;
            public string withpendingstatus = null;
            public string withinfostatus = null;
            /// <summary>
            /// Each date criterion is a pair of strings, a type and a value, and neither is parsed
            /// or checked in this class.
            /// </summary>
            public string searchdate1type = null;
            public string searchdate1 = null;
            public string searchdate2type = null;
            public string searchdate2 = null;
        }
        /// <summary>
        /// Paging and sorting wrapper around sqlfilternotif. Its fields have no initializers, so
        /// pageSize and currentPage start at 0, the strings and filter at null, and bGetCount at
        /// false.
        /// </summary>
        public class sqlparamsnotif
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilternotif filter;
            public Boolean bGetCount;
        }
        /// <summary>
        /// Consolidated result row. Debit and credit totals are held as strings and are not parsed
        /// here, while counts such as nbaccounts, nbtype, nbope and corrdom are ints.
        /// </summary>
        public class OperationConsolidatedNotification
        {
            public string group;
            public string accountcurr;
            public int accountcurrnbdec;
            public int nbaccounts;
            public string origin;
            public string creationdate;
            public int nbtype;
            public string totdebit;
            public string totcredit;
            public int nbope;
            public int corrdom;
        }
        /// <summary>
        /// History row with the same counters and totals as OperationConsolidatedNotification, but
        /// without group, currency or origin.
        /// </summary>
        public class OperationConsolidatedNotificationHisto
        {
            public string creationdate;
            public int nbaccounts;
            public int nbtype;
            public string totdebit;
            public string totcredit;
            public int nbope;
            public int corrdom;
        }
        /// <summary>
        /// Bank-level result row. Compared with the consolidated row it drops group and adds
        /// description and bank, and keeps the string totals and int counters.
        /// </summary>
        public class OperationBankNotification
        {
            public string accountcurr;
            public int accountcurrnbdec;
            public int nbaccounts;
            public string description;
            public string origin;
            public string bank;
            public string creationdate;
            public int nbtype;
            public string totdebit;
            public string totcredit;
            public int nbope;
            public int corrdom;
        }
        /// <summary>
        /// History row for the bank level. It has the same seven fields as
        /// OperationConsolidatedNotificationHisto.
        /// </summary>
        public class OperationBankNotificationHisto
        {
            public string creationdate;
            public int nbaccounts;
            public int nbtype;
            public string totdebit;
            public string totcredit;
            public int nbope;
            public int corrdom;
        }
        #endregion
        #region Operation Notification
        /// <summary>
        /// Per-account result row. It extends the bank-level shape with account and entity, and
        /// keeps totals as strings and counts as ints.
        /// </summary>
        public class OperationNotification
        {
            public string account;
            public string accountcurr;
            public int accountcurrnbdec;
            public string description;
            public string origin;
            public string entity;
            public string bank;
            public string creationdate;
            public int nbtype;
            public string totdebit;
            public string totcredit;
            public int nbope;
            public int corrdom;
        }
        /// <summary>
        /// Per-type breakdown row with a single total string instead of separate debit and credit
        /// totals.
        /// </summary>
        public class OperationNotificationType
        {
            public string accountcurr;
            public string type;
            public int nbope;
            public string total;
        }
        /// <summary>
        /// Per-account history row. Unlike the two other history rows, it keeps accountcurr.
        /// </summary>
        public class OperationNotificationHisto
        {
            public string accountcurr;
            public string creationdate;
            public int nbtype;
            public string totdebit;
            public string totcredit;
            public int nbope;
            public int corrdom;
        }
        #endregion
        #region Operation Transaction
        /// <summary>
        /// Transaction filter. Amount criteria come as numbered pairs of a type string and a value
        /// string, for the plain amount and for the trn, instr and cont amounts, and the last three
        /// also have their own currency field. The value list holds generic FilterCondition
        /// entries, the kind that TransactionList_Filter validates and turns into SQL.
        /// </summary>
        public class sqlfiltertrn
        {
            public string idstmt = null;
            public string origin = null;
            public string entity = null;
            public string bank = null;
            public string creditindicator = null;
            public string status = null;
            public string withpendingstatus = null;
            public string withinfostatus = null;
            public string type = null;
            public string account = null;
            public string accountcurr = null;
            public bool bMatchExactAccount = false;
            public string libbank = null;
            public string searchbookingdatefrom = null;
            public string searchbookingdateto = null;
            public string searchcreationdatefrom = null;
            public string searchcreationdateto = null;
            public string searchamount1type = null;
            public string searchamount1 = null;
            public string searchamount2type = null;
            public string searchamount2 = null;
            public string searchdescription = null;
            public string searchreference = null;
            public string searchchecknum = null;
            public string searchinstrid = null;
            public string searchendid = null;
            public string searchtrnid = null;
            public string searchpayinfoid = null;
            public string searchaccsrvref = null;
            public string searchmdteid = null;
            public string searchdebname = null;
            public string searchcredname = null;
            public string searchtrnamount1type = null;
            public string searchtrnamount1 = null;
            public string searchtrnamount2type = null;
            public string searchtrnamount2 = null;
            public string searchinstramount1type = null;
            public string searchinstramount1 = null;
            public string searchinstramount2type = null;
            public string searchinstramount2 = null;
            public string searchcontramount1type = null;
            public string searchcontramount1 = null;
            public string searchcontramount2type = null;
            public string searchcontramount2 = null;
            public string searchtrnamountcurr = null;
            public string searchinstramountcurr = null;
            public string searchcontramountcurr = null;
            /// <summary>
            /// Starts null like the other fields, so code that reads it must handle a missing list
            /// as well as an empty one.
            /// </summary>
            public List<FilterCondition> value = null;
        }
        /// <summary>
        /// Paging and sorting wrapper for sqlfiltertrn, with the same uninitialized defaults as
        /// sqlparamsnotif: 0 for the ints, null for the strings and the filter.
        /// </summary>
        public class sqlparamstrn
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfiltertrn filter;
            public Boolean bGetCount;
        }
        /// <summary>
        /// Charge entry in which every value, amounts and rates included, is kept as a string.
        /// </summary>
        public class Charge
        {
            public string chgtype;
            public string chgamnt;
            public string chgcurr;
            public string chgtrat;
            public string chgtamnt;
            public string chgtcurr;
            public string chgtotchamnt;
            public string chgtotchcurr;
            public string chgrat;
            public string chgbear;
            public string chgtid;
        }
        /// <summary>
        /// Interest entry with type, amount and currency, all stored as strings.
        /// </summary>
        public class Interest
        {
            public string inttype;
            public string intamnt;
            public string intcurr;
        }

        /// <summary>
        /// Flat set of optional transaction details, all strings apart from the two lists at the
        /// end. The instr, trn and cont amount groups each repeat the same suffix set: curr,
        /// srccurr, tgtcurr, unicurr, exchrate, exchcont and quotdate.
        /// </summary>
        public class OtherInfos
        {
            public string valuedat;
            public string otherdesc;
            public string msgident;
            public string etoeid;
            public string instrid;
            public string trnid;
            public string chknum;
            public string mdtid;
            public string revindic;
            public string portfolentdat;
            public string ntrycod;
            public string accept;
            public string drwerref;
            public string drweeref;
            public string creadat;
            public string duedat;
            public string shlabdom;
            public string btcode;
            public string btfamcod;
            public string btsubfamcod;
            public string btloccod;
            public string btloccodiss;
            public string payinfoid;
            public string accsrvref;
            /// <summary>
            /// Start of the three parallel amount groups. A change to one group's suffix set
            /// usually belongs in all three, because the sqlfiltertrn and sqlfilterdet search
            /// fields follow the same trn, instr and cont split.
            /// </summary>
            public string instramount;
            public string instramountcurr;
            public string instramountsrccurr;
            public string instramounttgtcurr;
            public string instramountunicurr;
            public string instramountexchrate;
            public string instramountexchcont;
            public string instramountquotdate;
            public string trnamount;
            public string trnamountcurr;
            public string trnamountsrccurr;
            public string trnamounttgtcurr;
            public string trnamountunicurr;
            public string trnamountexchrate;
            public string trnamountexchcont;
            public string trnamountquotdate;
            public string contamount;
            public string contamountcurr;
            public string contamountsrccurr;
            public string contamounttgtcurr;
            public string contamountunicurr;
            public string contamountexchrate;
            public string contamountexchcont;
            public string contamountquotdate;
            public string availdate;
            public string availnbdays;
            public string debname;
            public string debaddr;
            public string debid;
            public string debcode;
            public string debacc;
            public string ultdebname;
            public string ultdebaddr;
            public string ultdebid;
            public string credname;
            public string credaddr;
            public string credid;
            public string credacc;
            public string ultcredname;
            public string ultcredaddr;
            public string ultcredid;
            public string purpcode;
            public string reminfo;
            public string reminforef;
            public string remid;
            public string intbksettdate;
            public string xamount;
            public string xtype;
            public string xrate;
            public string xbamountcurr;
            public string xbamount;
            public string xtamountcurr;
            public string xtamount;
            public string rinfocode;
            public string rinfobic;
            public string rinforcode;
            public string rinfororignam;
            public string rinfororigid;
            public string rinforcode2;
            public string rinforaddinfo;
            public string rinfortransinitdat;
            public string nextremdat;
            public string nbrem;
            public string initpartnam;
            public string initpartaddr;
            public string initpartcntry;
            public string initpartid;
            public string debcntry;
            public string debacccurr;
            public string ultdebcntry;
            public string credcntry;
            public string credacccurr;
            public string ultcredcntry;
            public string debagbic;
            public string credagbic;
            public string strreminfocod;
            public string addtrninfo;
            public string cmc7z3;
            public string cmc7z2;
            public string telregvaldat;
            public string telregcpop;
            public string telregadh;
            public string telregindbalpaie;
            public string telregbkcent;
            public string corrdebacc;
            public string shcrednam;
            public string corrcredacc;
            public string refrejic;
            /// <summary>
            /// Neither list has an initializer, so a new OtherInfos has both charges and inters as
            /// null rather than empty.
            /// </summary>
            public List<Charge> charges;
            public List<Interest> inters;
        }

        /// <summary>
        /// Transaction row in which identry is an int while amount and dates stay strings. The
        /// otherinfos field is null until something assigns it.
        /// </summary>
        public class OperationTransaction
        {
            public string account;
            public string accountcurr;
            public string origin;
            public string entity;
            public string bank;
            public string creationdate;
            public int identry;
            public string type;
            public string status;
            public string reference;
            public string description;
            public string amount;
            public string currency;
            public string bookingdate;
            public int nbdetails;
            public OtherInfos otherinfos;
        }

        /// <summary>
        /// Filter strategy for the transaction list. It has no mutable state, and every method
        /// works only from the FilterCondition passed in.
        /// </summary>
        public class TransactionList_Filter : ISXSAFilter
        {
            private readonly string[] opEqual = { "eq", "neq" };

            /// <summary>
            /// Checks every value of a condition according to its field. Fields not listed in the
            /// switch pass without any check. Whatever fails inside the switch is replaced by one
            /// generic exception, so the caller never learns which field or value was rejected.
            /// </summary>
            public override void Validate(FilterCondition condition)
            {
                try
                {
                    switch (condition.field)
                    {
                        case "origin":
                        case "entity":
                        case "bank":
                            // These length rules are upper bounds, so an empty string passes. The
                            // limits are 128 here, 255 for libbank, 34 for account, 3 for currency
                            // and 35 for reference and description. A null value makes v.Length
                            // throw, and that also ends up as the generic error below.
                            foreach (var v in condition.values) { if (v.Length > 128) throw new Exception(condition.field); }
                            break;
                        case "libbank":
                            foreach (var v in condition.values) { if (v.Length > 255) throw new Exception(condition.field); }
                            break;
                        case "account":
                            foreach (var v in condition.values) { if (v.Length > 34) throw new Exception(condition.field); }
                            break;
                        case "amount":
                            // The whole values collection is handed to the attribute in one call
                            // instead of element by element, and anything it throws becomes the
                            // generic error.
                            DataTypeAttribute dtAmount = new DataTypeAttribute(DataType.Currency);
                            dtAmount.Validate(condition.values, condition.field);
                            break;
                        case "status":
                            // Each status value is validated on its own against the set BOOK, PDNG
                            // and INFO.
                            EnsureElementInListAttribute liststatus = new EnsureElementInListAttribute(new string[] { "BOOK", "PDNG", "INFO" });
                            foreach (var v in condition.values) { liststatus.Validate(v, condition.field); }
                            break;
                        case "bookingdate":
                        case "creationdate":
                            DataTypeAttribute dtDate = new DataTypeAttribute(DataType.DateTime);
                            dtDate.Validate(condition.values, condition.field);
                            break;
                        case "creditindicator":
                            // Only "0" and "1" are passed here, and these match the two branches
                            // that GenerateCustomCondition builds for creditindicator.
                            EnsureElementInListAttribute listindicator = new EnsureElementInListAttribute(new string[] { "0", "1" });
                            foreach (var v in condition.values) { listindicator.Validate(v, condition.field); }
                            break;
                        case "type":
                            // type must be exactly 12 characters, not just at most 12.
                            // GenerateCustomCondition takes Substring(4) and Substring(8) of
                            // values[0], and Substring(8) would throw on a value shorter than 8
                            // characters.
                            foreach (var v in condition.values) { if (v.Length != 12) throw new Exception(condition.field); }
                            break;
                        case "currency":
                            foreach (var v in condition.values) { if (v.Length > 3) throw new Exception(condition.field); }
                            break;
                        case "reference":
                        case "description":
                            foreach (var v in condition.values) { if (v.Length > 35) throw new Exception(condition.field); }
                            break;
                    }
                }
                catch (Exception)
                {
                    // The inner exception is discarded rather than wrapped, so its message, often
                    // just the field name, is lost here.
                    throw new Exception("Incorrect filter value.");
                }
            }

            /// <summary>
            /// These four fields get hand-written SQL from GenerateCustomCondition. ToDBColumn has
            /// no mapping for them and throws when asked.
            /// </summary>
            public override bool isCustomCondition(string field)
            {
                return (field == "creditindicator" || field == "type" || field == "reference" || field == "description");
            }

            /// <summary>
            /// Returns one SQL fragment for a custom field. It starts with " AND " unless
            /// bFirstClause is true, so successive fragments can be appended in order. Only
            /// values[0] is read, and every branch doubles single quotes before placing the value
            /// inside an N'...' literal.
            /// </summary>
            public override string GenerateCustomCondition(FilterCondition condition, bool bFirstClause)
            {
                var clause = string.Empty;
                if (!bFirstClause)
                    clause = clause + " AND ";

                switch (condition.field)
                {
                    case "creditindicator":
                        // Any value other than "0" goes to the second branch. For example "1"
                        // gives AMOUNT >= 0, so an amount of exactly zero counts as a credit.
                        if (condition.values[0] == "0")
                            clause = clause + "AMOUNT < 0";
                        else
                            clause = clause + "AMOUNT >= 0";
                        break;
                    case "type":
                        // An entry matches if its own TYPE, or the BTCINTERNE of any of its detail
                        // rows, begins with the value. The subquery correlates on ENTRY.IDENTRY,
                        // so the outer query must expose the entry row under the alias ENTRY.
                        string strsel = "(TYPE LIKE N'{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, BTCINTERNE AS TYPE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.TYPE LIKE N'{0}%'))";
                        string value;
                        // Trailing zero blocks widen the match. "ABCD00000000" becomes the prefix
                        // "ABCD", "ABCDEFGH0000" becomes "ABCDEFGH", and "ABCDEFGHIJKL" is kept
                        // whole. Each result is then used as {0}% in both LIKE tests.
                        if (condition.values[0].Substring(4) == "00000000")
                            value = condition.values[0].Substring(0, 4).Replace("'", "''");
                        else if (condition.values[0].Substring(8) == "0000")
                            value = condition.values[0].Substring(0, 8).Replace("'", "''");
                        else
                            value = condition.values[0].Replace("'", "''");
                        clause = clause + string.Format(strsel, value);
                        break;
                    case "reference":
                        switch (condition.op)
                        {
                            case "eq":
                                // Equality checks REFERENCE, PAYMENTINFORMATIONID and
                                // ACCOUNTSERVICERREFERENCE on the entry. Through EXISTS it also
                                // checks ENDTOENDID, INSTRUCTIONID, TRANSACTIONID and
                                // ACCOUNTSERVICERREFERENCE on the detail rows, and one hit
                                // anywhere selects the entry.
                                clause = clause + string.Format("(REFERENCE = N'{0}' OR PAYMENTINFORMATIONID = N'{0}' OR ACCOUNTSERVICERREFERENCE = N'{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICERREFERENCE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND (D.ENDTOENDID = N'{0}' OR D.INSTRUCTIONID = N'{0}' OR D.TRANSACTIONID = N'{0}' OR D.ACCOUNTSERVICERREFERENCE = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "neq":
                                // Each column test adds IS NULL because in SQL, NULL <> value
                                // evaluates to unknown, which would silently drop entries whose
                                // column is empty. NOT EXISTS then requires that no detail row
                                // matches on any of its four columns.
                                clause = clause + string.Format("((REFERENCE IS NULL OR REFERENCE <> N'{0}') AND (PAYMENTINFORMATIONID IS NULL OR PAYMENTINFORMATIONID <> N'{0}') AND (ACCOUNTSERVICERREFERENCE IS NULL OR ACCOUNTSERVICERREFERENCE <> N'{0}') AND NOT EXISTS (SELECT 1 FROM (SELECT IDENTRY, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICERREFERENCE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.ENDTOENDID = N'{0}' OR D.INSTRUCTIONID = N'{0}' OR D.TRANSACTIONID = N'{0}' OR D.ACCOUNTSERVICERREFERENCE = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "startswith":
                                // The three LIKE operators test the same columns as eq and differ
                                // only in where % goes: {0}% for startswith, %{0} for endswith and
                                // %{0}% for contains.
                                clause = clause + string.Format("(REFERENCE LIKE N'{0}%' OR PAYMENTINFORMATIONID LIKE N'{0}%' OR ACCOUNTSERVICERREFERENCE LIKE N'{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICERREFERENCE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.ENDTOENDID LIKE N'{0}%' OR D.INSTRUCTIONID LIKE N'{0}%' OR D.TRANSACTIONID LIKE N'{0}%' OR D.ACCOUNTSERVICERREFERENCE LIKE N'{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "endswith":
                                clause = clause + string.Format("(REFERENCE LIKE N'%{0}' OR PAYMENTINFORMATIONID LIKE N'%{0}' OR ACCOUNTSERVICERREFERENCE LIKE N'%{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICERREFERENCE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.ENDTOENDID LIKE N'%{0}' OR D.INSTRUCTIONID LIKE N'%{0}' OR D.TRANSACTIONID LIKE N'%{0}' OR D.ACCOUNTSERVICERREFERENCE LIKE N'%{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "contains":
                                clause = clause + string.Format("(REFERENCE LIKE N'%{0}%' OR PAYMENTINFORMATIONID LIKE N'%{0}%' OR ACCOUNTSERVICERREFERENCE LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICERREFERENCE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.ENDTOENDID LIKE N'%{0}%' OR D.INSTRUCTIONID LIKE N'%{0}%' OR D.TRANSACTIONID LIKE N'%{0}%' OR D.ACCOUNTSERVICERREFERENCE LIKE N'%{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                        }
                        break;
                    case "description":
                        switch (condition.op)
                        {
                            case "eq":
                                // Description matching reads DESCRIPTION and
                                // ADDITIONALTRANSACTIONINFORMAT on the entry. In the detail rows
                                // it reads UNSTRUCTUREDREMITTANCEINFORMAT and
                                // STRUCTUREDREMITTANCEINFOREF under shorter aliases, plus
                                // REMITTANCEID.
                                clause = clause + string.Format("(DESCRIPTION = N'{0}' OR ADDITIONALTRANSACTIONINFORMAT = N'{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.REMITTANCEINFORMATION = N'{0}' OR D.REMITTANCEINFORMATIONREF = N'{0}' OR D.REMITTANCEID = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "neq":
                                // Uses the same NULL-aware negation as the reference neq branch,
                                // applied to the two entry columns and, through NOT EXISTS, to the
                                // three detail columns.
                                clause = clause + string.Format("((DESCRIPTION IS NULL OR DESCRIPTION <> N'{0}') AND (ADDITIONALTRANSACTIONINFORMAT IS NULL OR ADDITIONALTRANSACTIONINFORMAT <> N'{0}') AND NOT EXISTS (SELECT 1 FROM (SELECT IDENTRY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.REMITTANCEINFORMATION = N'{0}' OR D.REMITTANCEINFORMATIONREF = N'{0}' OR D.REMITTANCEID = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "startswith":
                                // As in the reference branch, startswith, endswith and contains
                                // differ only in where the % wildcard is placed around the escaped
                                // value.
                                clause = clause + string.Format("(DESCRIPTION LIKE N'{0}%' OR ADDITIONALTRANSACTIONINFORMAT LIKE N'{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.REMITTANCEINFORMATION LIKE N'{0}%' OR D.REMITTANCEINFORMATIONREF LIKE N'{0}%' OR D.REMITTANCEID LIKE N'{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "endswith":
                                clause = clause + string.Format("(DESCRIPTION LIKE N'%{0}' OR ADDITIONALTRANSACTIONINFORMAT LIKE N'%{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.REMITTANCEINFORMATION LIKE N'%{0}' OR D.REMITTANCEINFORMATIONREF LIKE N'%{0}' OR D.REMITTANCEID LIKE N'%{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "contains":
                                clause = clause + string.Format("(DESCRIPTION LIKE N'%{0}%' OR ADDITIONALTRANSACTIONINFORMAT LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY  AND (D.REMITTANCEINFORMATION LIKE N'%{0}%' OR D.REMITTANCEINFORMATIONREF LIKE N'%{0}%' OR D.REMITTANCEID LIKE N'%{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                        }
                        break;
                }

                return clause;
            }

            /// <summary>
            /// Maps a plain field to its column name and SqlType. The tuple items are named type,
            /// table and field, but the column name is carried in the item named table, and the
            /// item named field is always an empty string.
            /// </summary>
            public override (SqlType, string, string) ToDBColumn(FilterCondition condition)
            {
                // SqlType.Default is kept for text columns. Only the two date fields switch to
                // DateTime and amount switches to Number.
                var dbType = SqlType.Default;
                var dbField = string.Empty;
                switch (condition.field)
                {
                    case "origin":
                        dbField = "ORIGIN";
                        break;
                    case "entity":
                        dbField = "ENTITY";
                        break;
                    // The names cross over: the bank field reads the LIBBANK column, while the
                    // libbank field reads BANKDESC.
                    case "bank":
                        dbField = "LIBBANK";
                        break;
                    case "libbank":
                        dbField = "BANKDESC";
                        break;
                    case "account":
                        dbField = "LOCALACCOUNTID";
                        break;
                    case "bookingdate":
                        dbField = "BOOKINGDATETIME";
                        dbType = SqlType.DateTime;
                        break;
                    case "creationdate":
                        dbField = "CREATIONDATETIME";
                        dbType = SqlType.DateTime;
                        break;
                    case "amount":
                        dbField = "AMOUNT";
                        dbType = SqlType.Number;
                        break;
                    case "currency":
                        dbField = "ACCOUNTCURRENCY";
                        break;
                    case "status":
                        dbField = "STATUS";
                        break;
                }

                // Any field not mapped above, including the four custom fields, raises an
                // exception whose message is only the field name.
                if (string.IsNullOrEmpty(dbField))
                {
                    throw new Exception(condition.field);
                }

                return (type: dbType, table: dbField, field: "");
            }
        }
        #endregion
        #region Detail Operation Transaction
        /// <summary>
        /// Detail filter that keeps the description, reference, identifier, party and amount search
        /// fields of sqlfiltertrn. It is keyed by identry and type instead of account, bank, status
        /// or date criteria, and has no FilterCondition list.
        /// </summary>
        public class sqlfilterdet
        {
            public string identry = null;
            public string type = null;
            public string searchdescription = null;
            public string searchreference = null;
            public string searchchecknum = null;
            public string searchinstrid = null;
            public string searchendid = null;
            public string searchtrnid = null;
            public string searchpayinfoid = null;
            public string searchaccsrvref = null;
            public string searchmdteid = null;
            public string searchdebname = null;
            public string searchcredname = null;
            public string searchtrnamount1type = null;
            public string searchtrnamount1 = null;
            public string searchtrnamount2type = null;
            public string searchtrnamount2 = null;
            public string searchinstramount1type = null;
            public string searchinstramount1 = null;
            public string searchinstramount2type = null;
            public string searchinstramount2 = null;
            public string searchcontramount1type = null;
            public string searchcontramount1 = null;
            public string searchcontramount2type = null;
            public string searchcontramount2 = null;
            public string searchtrnamountcurr = null;
            public string searchinstramountcurr = null;
            public string searchcontramountcurr = null;
        }
        /// <summary>
        /// Paging and sorting wrapper for sqlfilterdet, with the same uninitialized defaults as the
        /// other params classes.
        /// </summary>
        public class sqlparamsdet
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilterdet filter;
            public Boolean bGetCount;
        }
  
        /// <summary>
        /// Detail row in which identrydetails is a string, unlike the int identry on
        /// OperationTransaction. It reuses the OtherInfos shape, so the same null handling applies
        /// to its charges and inters.
        /// </summary>
        public class OperationDetail
        {
            public string identrydetails;
            public string type;
            public string reference;
            public string description;
            public string amount;
            public string currency;
            public OtherInfos otherinfos;
        }
        #endregion
        /// <summary>
        /// Simple name and value pair, both strings and both null until assigned.
        /// </summary>
        public class OperationOption
        {
            public string name;
            public string value;
        }
    } 
}
