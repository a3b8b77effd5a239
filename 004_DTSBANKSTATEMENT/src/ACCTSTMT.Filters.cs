/*
 * Turns transaction-list filter conditions into SQL WHERE fragments and declares the plain data
 * classes that carry filter, paging and account-detail values. GenerateCustomCondition writes
 * hand-built SQL for the fields that need it, while ToDBColumn maps simple fields to a column name
 * and SQL type. The custom fragments use correlated subqueries against an outer row aliased ENTRY,
 * so the surrounding query must expose that alias with IDENTRY and INTRA columns. Callers must
 * pass bFirstClause as true for the first condition only, so that later fragments join with AND.
 */
using System;
using System.Collections.Generic;
using System.Web;
using UMAPILib;
using System.Web.Script.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

using DORTAREN;
using Microsoft.SqlServer.Server;
using Sage.SCDTSCommonLib;
using System.Transactions;
using System.Data.SqlTypes;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        public partial class TransactionList_Filter : ISXSAFilter
        {
            private readonly string[] opEqual = new string[] { "eq", "neq" };

            /// <summary>
            /// Builds one SQL predicate for a single condition from condition.values[0] and, for
            /// text fields, condition.op. Single quotes in user text are doubled before being
            /// placed inside N'...' literals, so a value like O'Brien becomes N'O''Brien'.
            /// </summary>
            public override string GenerateCustomCondition(FilterCondition condition, bool bFirstClause)
            {
                string strConditionClause = string.Empty;
                // Every clause after the first is prefixed with AND, so the caller can concatenate
                // the returned fragments directly.
                if (bFirstClause == false)
                {
                    strConditionClause += " AND ";
                }
                switch (condition.field)
                {
                    case "showcorrect":
                        // ONLY keeps rows with STATEMENTENTRYID at or below zero, HIDE keeps rows
                        // above zero, and any other value uses IS NOT NULL, which excludes only
                        // rows with no STATEMENTENTRYID.
                        if( condition.values[0] == "ONLY")
                            strConditionClause += "STATEMENTENTRYID <= 0";
                        else if (condition.values[0] == "HIDE")
                            strConditionClause += "STATEMENTENTRYID > 0";
                        else
                            strConditionClause += "STATEMENTENTRYID IS NOT NULL";
                        break;

                    case "creditindicator":
                        // A value of "0" selects negative amounts; any other value selects amounts
                        // of zero or more, so a zero-amount row counts on the non-"0" side.
                        if (condition.values[0] == "0")
                            strConditionClause += "AMOUNT < 0";
                        else
                            strConditionClause += "AMOUNT >= 0";
                        break;

                    case "type":
                        // The value is cut to a LIKE prefix. When everything after the first four
                        // characters is exactly "00000000", only those four characters are kept;
                        // for example "ABCD00000000" gives "ABCD". Otherwise the first eight are
                        // kept, so "ABCDEF12XXXX" gives "ABCDEF12". A value shorter than eight
                        // characters that fails the first test makes Substring throw
                        // ArgumentOutOfRangeException.
                        string strTypeFilter = condition.values[0].Substring(4) == "00000000" ? condition.values[0].Substring(0, 4).Replace("'", "''") : condition.values[0].Substring(0, 8).Replace("'", "''");
                        // A row matches when its own TYPE starts with the prefix or when any of
                        // its detail rows does. Details come from two tables merged with UNION ALL
                        // and tagged INTRA 0 or 1, and the subquery matches both IDENTRY and INTRA
                        // so that detail rows are never borrowed from the other table.
                        strConditionClause += string.Format("(TYPE LIKE N'{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, BTCINTERNE AS TYPE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, BTCINTERNE AS TYPE FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.TYPE LIKE N'{0}%'))", strTypeFilter);
                        break;

                    case "anomaly":
                        // A value of "0" keeps rows whose AFANOID is zero; any other value keeps
                        // rows where it is non-zero.
                        strConditionClause += string.Format("AFANOID {0} 0", condition.values[0] == "0" ? "=" : "<>");
                        break;

                    // Searches the entry's three reference columns together with four identifier
                    // columns from either detail table, so a match on any one of them selects the
                    // entry.
                    case "reference":
                        switch (condition.op)
                        {
                            case "eq":
                                strConditionClause += string.Format("(REFERENCE = N'{0}' OR PAYMENTINFORMATIONID = N'{0}' OR ACCOUNTSERVICERREFERENCE = N'{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.ENDTOENDID = N'{0}' OR D.INSTRUCTIONID = N'{0}' OR D.TRANSACTIONID = N'{0}' OR D.ACCOUNTSERVICEREFERENCE = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            // Each column test is written as IS NULL OR <> because in SQL a
                            // comparison with NULL yields unknown, which would drop rows whose
                            // reference columns are empty. NOT EXISTS then excludes an entry if
                            // any of its detail rows holds the value.
                            case "neq":
                                strConditionClause += string.Format("((REFERENCE IS NULL OR REFERENCE <> N'{0}') AND (PAYMENTINFORMATIONID IS NULL OR PAYMENTINFORMATIONID <> N'{0}') AND (ACCOUNTSERVICERREFERENCE IS NULL OR ACCOUNTSERVICERREFERENCE <> N'{0}') AND NOT EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.ENDTOENDID = N'{0}' OR D.INSTRUCTIONID = N'{0}' OR D.TRANSACTIONID = N'{0}' OR D.ACCOUNTSERVICEREFERENCE = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            // The startswith, endswith and contains cases differ only in where %
                            // is placed in the LIKE pattern: after the value, before it, or on
                            // both sides.
                            case "startswith":
                                strConditionClause += string.Format("(REFERENCE LIKE N'{0}%' OR PAYMENTINFORMATIONID LIKE N'{0}%' OR ACCOUNTSERVICERREFERENCE LIKE N'{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.ENDTOENDID LIKE N'{0}%' OR D.INSTRUCTIONID LIKE N'{0}%' OR D.TRANSACTIONID LIKE N'{0}%' OR D.ACCOUNTSERVICEREFERENCE LIKE N'{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "endswith":
                                strConditionClause += string.Format("(REFERENCE LIKE N'%{0}' OR PAYMENTINFORMATIONID LIKE N'%{0}' OR ACCOUNTSERVICERREFERENCE LIKE N'%{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.ENDTOENDID LIKE N'%{0}' OR D.INSTRUCTIONID LIKE N'%{0}' OR D.TRANSACTIONID LIKE N'%{0}' OR D.ACCOUNTSERVICEREFERENCE LIKE N'%{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "contains":
                                strConditionClause += string.Format("(REFERENCE LIKE N'%{0}%' OR PAYMENTINFORMATIONID LIKE N'%{0}%' OR ACCOUNTSERVICERREFERENCE LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.ENDTOENDID LIKE N'%{0}%' OR D.INSTRUCTIONID LIKE N'%{0}%' OR D.TRANSACTIONID LIKE N'%{0}%' OR D.ACCOUNTSERVICEREFERENCE LIKE N'%{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                        }
                        break;

                    // Searches the entry's description and additional-information columns plus
                    // remittance text from the detail tables, following the same eq, neq and LIKE
                    // pattern as the reference search.
                    case "description":
                        switch (condition.op)
                        {
                            case "eq":
                                // The statement detail table has no remittance id, so it supplies
                                // NULL AS REMITTANCEID. The report table's columns are aliased to
                                // the same names, keeping both halves of the UNION ALL aligned by
                                // position and name.
                                strConditionClause += string.Format("(DESCRIPTION = N'{0}' OR ADDITIONALTRANSACTIONINFORMAT = N'{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, REMITTANCEINFORMATION, REMITTANCEINFORMATIONREF, NULL AS REMITTANCEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.REMITTANCEINFORMATION = N'{0}' OR D.REMITTANCEINFORMATIONREF = N'{0}' OR D.REMITTANCEID = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "neq":
                                // As with reference, NULL-tolerant inequality tests keep entries
                                // whose description columns are empty.
                                strConditionClause += string.Format("((DESCRIPTION IS NULL OR DESCRIPTION <> N'{0}') AND (ADDITIONALTRANSACTIONINFORMAT IS NULL OR ADDITIONALTRANSACTIONINFORMAT <> N'{0}') AND NOT EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, REMITTANCEINFORMATION, REMITTANCEINFORMATIONREF, NULL AS REMITTANCEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.REMITTANCEINFORMATION = N'{0}' OR D.REMITTANCEINFORMATIONREF = N'{0}' OR D.REMITTANCEID = N'{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "startswith":
                                strConditionClause += string.Format("(DESCRIPTION LIKE N'{0}%' OR ADDITIONALTRANSACTIONINFORMAT LIKE N'{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, REMITTANCEINFORMATION, REMITTANCEINFORMATIONREF, NULL AS REMITTANCEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.REMITTANCEINFORMATION LIKE N'{0}%' OR D.REMITTANCEINFORMATIONREF LIKE N'{0}%' OR D.REMITTANCEID LIKE N'{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "endswith":
                                strConditionClause += string.Format("(DESCRIPTION LIKE N'%{0}' OR ADDITIONALTRANSACTIONINFORMAT LIKE N'%{0}' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, REMITTANCEINFORMATION, REMITTANCEINFORMATIONREF, NULL AS REMITTANCEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.REMITTANCEINFORMATION LIKE N'%{0}' OR D.REMITTANCEINFORMATIONREF LIKE N'%{0}' OR D.REMITTANCEID LIKE N'%{0}')))", condition.values[0].Replace("'", "''"));
                                break;
                            case "contains":
                                strConditionClause += string.Format("(DESCRIPTION LIKE N'%{0}%' OR ADDITIONALTRANSACTIONINFORMAT LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, REMITTANCEINFORMATION, REMITTANCEINFORMATIONREF, NULL AS REMITTANCEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL SELECT IDENTRY, 1 AS INTRA, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTRPT_ENTRYDETAILS) D WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND (D.REMITTANCEINFORMATION LIKE N'%{0}%' OR D.REMITTANCEINFORMATIONREF LIKE N'%{0}%' OR D.REMITTANCEID LIKE N'%{0}%')))", condition.values[0].Replace("'", "''"));
                                break;
                        }
                        break;

                    default:
                        break;
                }
                return strConditionClause;
            }

            /// <summary>
            /// Maps a filter field to a database column for generic filtering and returns the SQL
            /// type, the column name and an empty third string. String is the default type; the two
            /// date fields use SQLDATETIME and amount uses SQLMONEY.
            /// </summary>
            public override (SqlType, string, string) ToDBColumn(FilterCondition condition)
            {
                SqlType outSQLType = SqlType.SQLSTR;
                string strDBColumn = string.Empty;

                switch (condition.field)
                {
                    case "origin":
                        strDBColumn = "ORIGIN";                        
                        break;
                    case "entity":
                        strDBColumn = "ENTITY";
                        break;
                    // The field "bank" maps to LIBBANK and the field "libbank" maps to BANKDESC.
                    case "bank":
                        strDBColumn = "LIBBANK";
                        break;
                    case "libbank":
                        strDBColumn = "BANKDESC";
                        break;
                    case "account":
                        strDBColumn = "LOCALACCOUNTID";
                        break;
                    case "bookingdate":
                        strDBColumn = "BOOKINGDATETIME";
                        outSQLType = SqlType.SQLDATETIME;
                        break;
                    case "valuedate":
                        strDBColumn = "VALUEDATETIME";
                        outSQLType = SqlType.SQLDATETIME;
                        break;
                    case "amount":
                        strDBColumn = "AMOUNT";
                        outSQLType = SqlType.SQLMONEY;
                        break;
                    case "currency":
                        strDBColumn = "ACCOUNTCURRENCY";
                        break;
                    default:
                        break;
                }

                // An unrecognised field leaves the column empty and throws an Exception whose
                // message is the field name, so an unmapped field stops query building instead of
                // producing a clause with no column.
                if (string.IsNullOrEmpty(strDBColumn))
                {
                    throw new Exception(condition.field);
                }

                return (outSQLType, strDBColumn, string.Empty);
            }
        }
        /// <summary>
        /// Holds the detail-search criteria as strings that default to null. The transaction,
        /// instructed and counter amounts each come as two value-and-type pairs plus a currency,
        /// and value holds additional FilterCondition entries.
        /// </summary>
        public class sqlfilterdet
        {
            public string intra = null;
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
            public List<FilterCondition> value = null;
        }

        /// <summary>
        /// Request parameters for a paged, sorted query: sort column and order, page size, current
        /// page, the detail filter, and bGetCount.
        /// </summary>
        public class sqlparamsdet
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilterdet filter;
            public bool bGetCount;
        }

        /// <summary>
        /// One detail line of an account entry. The amount is held as a string, not a number.
        /// </summary>
        public class AccountDetail
        {
            public string identrydetails;
            public string type;
            public string reference;
            public string description;
            public string amount;
            public string currency;
            public OtherInfos otherinfos;
        }

        /// <summary>
        /// A name and value pair.
        /// </summary>
        public class AccountOption
        {
            public string name;
            public string value;
        }

    }
}
