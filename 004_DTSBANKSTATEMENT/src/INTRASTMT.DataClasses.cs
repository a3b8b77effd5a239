/*
 * Plain data holders, nested in the partial class INTRASTMT, for intraday statement data: balances
 * at three levels (by group, by bank and by account), reports, transactions and their details,
 * plus paging and filter parameter objects for report, transaction and detail queries. Both
 * transactions and details carry an OtherInfos record, and that record holds lists of Charge and
 * Interest entries. Every type is made only of public fields, with no constructors or methods, so
 * nothing here checks or converts values. Amounts, rates and dates are kept as strings, and the
 * filter fields that are set to null stay null unless a caller fills them.
 */
using System.Collections.Generic;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        /// <summary>
        /// One balance summed over several accounts. Unlike IntradayBalance it has a group key and
        /// an account count, and no account number, dates or debit and credit totals.
        /// </summary>
        public class IntradayConsolidatedBalance
        {
            public string group;
            public string accountcurr;
            /// <summary>
            /// The currency's decimal count is an int beside the string amounts. Nothing in the
            /// type links the two, so any code that formats closingamount must read this field on
            /// its own.
            /// </summary>
            public int accountcurrnbdec;
            public int nbaccounts;
            public string origin;   // adserver
            /// <summary>
            /// The amounts stay as text here, and this type does no parsing, rounding or sign
            /// handling.
            /// </summary>
            public string closingamount;
            public string nextclosingamount;
            /// <summary>
            /// Stored as a separate string. No member works it out from closingamount and
            /// nextclosingamount, so all three must be filled in by the caller.
            /// </summary>
            public string nextvariation;
        }

        /// <summary>
        /// Same shape as IntradayConsolidatedBalance, but with description and bank in place of
        /// group, so each instance stands for one bank's accounts in one currency.
        /// </summary>
        public class IntradayBankBalance
        {
            public string accountcurr;
            public int accountcurrnbdec;
            public int nbaccounts;
            public string description;
            public string origin;  // adserver
            public string bank;  // UACODE - bkuacode - usualcode
            public string closingamount;
            public string nextclosingamount;
            public string nextvariation;
        }

        /// <summary>
        /// The balance of a single account. The trailing comments give the source column for each
        /// field, so this class is the place to check when a column mapping changes.
        /// </summary>
        public class IntradayBalance
        {
            public string account;        // sta_relaccunb
            public string accountcurr;    // sta_bkacccurr
            public int accountcurrnbdec;  // curr_nbdec
            public string description;    // bk_desc
            public string origin;         // adserver
            public string entity;         // entcode - eunacccod
            public string bank;           // UACODE - bkuacode - usualcode
            public string closingamount;  // sta_clobal
            public string closingdate;    // sta_clodat
            public string nextclosingamount;  // sta_nclobal
            public string nextclosingdate;    // sta_nclodat
            public string totaldebit;     // sta_debtot
            public string totalcredit;    // sta_cretot
            /// <summary>
            /// The counts are ints while the matching totals above are strings, so a count and its
            /// total can only be compared after the total has been parsed.
            /// </summary>
            public int nbdebit;           // sta_nbdeb
            public int nbcredit;          // sta_nbcre
        }

        /// <summary>
        /// The report filter holds only a statement id. Because it starts as null, a filter built
        /// without setting it carries no statement id.
        /// </summary>
        public class sqlfilterrpt
        {
            public string idstmt = null;
        }

        /// <summary>
        /// Unlike sqlparamstrn and sqlparamsdet, this class has no sort column or sort order.
        /// filter has no initializer, so it is null until assigned. pageSize and currentPage start
        /// at 0.
        /// </summary>
        public class sqlparamsrpt
        {
            public int pageSize;               //jSON
            public int currentPage;            //jSON
            public sqlfilterrpt filter;
            /// <summary>
            /// Defaults to false unless set.
            /// </summary>
            public bool bGetCount;             // internal only
        }

        /// <summary>
        /// One report row: an int id, then the creation date, currency and totals all held as
        /// strings.
        /// </summary>
        public class IntradayReport
        {
            public int idrpt;
            public string creadate;
            public string totamount;
            public string accountcurr;
            public string totaldebit;
            public string totalcredit;
        }

        /// <summary>
        /// Transaction search criteria. Every string field starts as null, so a new instance has no
        /// criteria set.
        /// </summary>
        public class sqlfiltertrn
        {
            public string idstmt = null;
            public string origin = null;
            public string entity = null;
            public string bank = null;
            public string creditindicator = null;
            public string type = null;
            public string account = null;
            public string accountcurr = null;
            /// <summary>
            /// The only non-string field in the filter. It starts as false and goes with the
            /// account field above.
            /// </summary>
            public bool bMatchExactAccount = false;
            public string libbank = null;

            /// <summary>
            /// The booking-date and value-date bounds come in from/to pairs of strings. No date
            /// format is enforced here.
            /// </summary>
            public string searchbookingdatefrom = null;
            public string searchbookingdateto = null;
            public string searchvaluedatefrom = null;
            public string searchvaluedateto = null;
            /// <summary>
            /// Each amount value is paired with its own type string, in two numbered pairs, and
            /// both parts of each pair are text.
            /// </summary>
            public string searchamount1type = null;
            public string searchamount1 = null;
            public string searchamount2type = null;
            public string searchamount2 = null;

            // Other infos

            public string searchdescription = null;
            /// <summary>
            /// These free-text search fields share their names with the search fields in
            /// sqlfilterdet, so both filters cover the same kinds of reference data.
            /// </summary>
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

            /// <summary>
            /// These three groups of amount criteria match the trnamount, instramount and
            /// contamount field groups in OtherInfos. Each group has two value and type pairs, and
            /// its currency is held in the separate fields at the end.
            /// </summary>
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
        /// The same paging fields as sqlparamsrpt, plus sortedColumn and sortOrder as strings.
        /// filter is null until assigned.
        /// </summary>
        public class sqlparamstrn
        {
            public string sortedColumn;        //jSON
            public string sortOrder;           //jSON
            public int pageSize;               //jSON
            public int currentPage;            //jSON
            public sqlfiltertrn filter;
            public bool bGetCount;             // internal only
        }

        /// <summary>
        /// One charge entry. Every field is a string, including amounts and rates. It holds three
        /// pairs of amount and currency: the base pair, the t pair and the total pair.
        /// </summary>
        public class Charge
        {
            public string chgtype;                  // TtlChrgsAndTaxAmtCd
            public string chgamnt;                  // TtlChrgsAndTaxAmt
            public string chgcurr;                  // TtlChrgsAndTaxAmtCcy
            public string chgtrat;                  // TtlChrgsAndTaxRateTp_TtlChrgsAndTaxRate 
            public string chgtamnt;                 // TtlChrgsAndTaxAmt
            public string chgtcurr;                 // TtlChrgsAndTaxAmtCcy
            public string chgtotchamnt;             // TtlChrgsAndTaxAmt
            public string chgtotchcurr;             // TtlChrgsAndTaxAmtCcy
            /// <summary>
            /// The rate is a separate string from chgtrat above, and both are filled in separately.
            /// </summary>
            public string chgrat;                   // TtlChrgsAndTaxRateTp_TtlChrgsAndTaxRate
            public string chgbear;                  // ChrgBr
            public string chgtid;                   // ProprTrtmntRef_AccTp_IdvdlCodVal_TrmsBsdChrgsTtl_TaxId
        }

        /// <summary>
        /// One interest entry, made of a type, an amount and a currency, all as strings.
        /// </summary>
        public class Interest
        {
            public string inttype;          // prTp_PrncplAndIntrstRateCd
            public string intamnt;          // PrncplAndIntrstRate
            public string intcurr;          // PrncplAndIntrstRateCcy
        }

        /// <summary>
        /// A flat record of optional extra fields for a transaction or a detail. None of the fields
        /// has an initializer, so any field not filled in is null.
        /// </summary>
        public class OtherInfos    // mapped to sta_ntryref for Details table entries
        {
            public string otherdesc;                // AddtlTxInf
            public string msgident;                 // MsgIdPmtInfId
            public string etoeid;                   // EndToEndId
            public string instrid;                  // InstrId
            public string trnid;                    // TxId
            public string chknum;                   // ChqNb
            public string mdtid;                    // AcceptDateTime MandateId
            public string revindic;                 // RvslInd
            public string btcode;                   // TxCd
            public string btfamcod;                 // Cd - Prtry 2 
            public string btsubfamcod;              // SubFmlyCd - Prtry 3
            public string btloccod;                 // Issr Prtry 7
            public string btloccodiss;              // Prtry 12
            public string payinfoid;                // PmtInfId
            public string accsrvref;                // AcctSvcrRef
            public string subtofee;                 // SubTp_TxId
            /// <summary>
            /// The instructed, transaction and counter-value amount groups each follow the same
            /// eight-field layout: the amount, its currency, the source, target and unit
            /// currencies, the exchange rate, a contract reference and a quote date.
            /// </summary>
            public string instramount;              // InstdAmt
            public string instramountcurr;          // InstdAmtCcy
            public string instramountsrccurr;       // SrcCcy
            public string instramounttgtcurr;       // TrgtCcy
            public string instramountunicurr;       // UnitCcy
            public string instramountexchrate;      // xchdatget
            public string instramountexchcont;      // XchgRate
            public string instramountquotdate;      // QtCcyPrdQtTp_XchgRateInf
            public string trnamount;                // TxAmt_Amt_whenever_present
            public string trnamountcurr;            // TxAmt_Amt_Ccy
            public string trnamountsrccurr;         // SrcCcy
            public string trnamounttgtcurr;         // TrgtCcy
            public string trnamountunicurr;         // UnitCcy
            public string trnamountexchrate;        // xchdatget
            public string trnamountexchcont;        // XchgRate
            public string trnamountquotdate;        // QtCcyPrdQtTp_XchgRateInf
            public string contamount;               // CntrValAmt_Amt_whenever_present
            public string contamountcurr;           // CntrValAmt_Amt_Ccy
            public string contamountsrccurr;        // SrcCcy
            public string contamounttgtcurr;        // TrgtCcy
            public string contamountunicurr;        // UnitCcy
            public string contamountexchrate;       // xchdatget
            public string contamountexchcont;       // XchgRate
            public string contamountquotdate;       // QtCcyPrdQtTp_XchgRateInf
            public string netofch;                  // NetTxAmt_Amt_value_depending_on_sign
            public string availdate;                // AvlblDt_Dt
            public string availnbdays;              // AvlblDt_NbOfDays
            /// <summary>
            /// Debtor, ultimate debtor, creditor and ultimate creditor fields follow a repeated
            /// pattern of name, address, id, code and, where present, account fields. Only the
            /// ultimate creditor has a BIC field.
            /// </summary>
            public string debname;                  // DbtrNm
            public string debaddr;                  // DbtrAdr
            public string debid;                    // DbtrId
            public string debcode;                  // DbtrId Id
            public string debacc;                   // DbtrAcct id (IBAN XorNot)
            public string debaccid;                 // DbtrAcct Id (IBAN XorNot)
            public string ultdebname;               // UltmtDbtrNm
            public string ultdebaddr;               // UltmtDbtrAdr
            public string ultdebid;                 // UltmtDbtrId
            public string ultdebcode;               // UltmtDbtrId Id
            public string credname;                 // CdtrNm
            public string credaddr;                 // DbtrAdr
            public string credid;                   // DbtrId
            public string credcode;                 // CdtrId
            public string credacc;                  // CdtrAcct IBAN
            public string credaccid;                // CdtrAcct Id
            public string ultcredname;              // UltmtCdtrNm
            public string ultcredaddr;              // UltmtCdtrAdr
            public string ultcredbic;               // AnyBIC
            public string ultcredid;                // UltmtCdtrId
            public string ultcredcode;              // UltmtCdtrId Id
            public string purpcode;                 // CdtrCoord Cd
            public string reminfo;                  // RmtInf
            public string reminforef;               // RmtInf Ref
            public string remid;                    // RmtLctnId
            public string intbksettdate;            // IntrBkSttlmDt
            /// <summary>
            /// These exchange fields stand apart from the three amount groups above, with their own
            /// base and term amounts and currencies.
            /// </summary>
            public string xamount;                  // ExchRateAmt
            public string xtype;                    // XchRateQtTp
            public string xrate;                    // XchRate
            public string xbamountcurr;             // BaseCcyAmt_Amt_Ccy
            public string xbamount;                 // BaseCcyAmt_Amt_value
            public string xtamountcurr;             // TermCcy_Amt_Ccy
            public string xtamount;                 // TermCcy_Amt_value
            public string rinfocode;                // RmtInf Prtry Tp
            public string rinfobic;                 // RmtInf Prtry Issr
            public string rinforcode;               // RmtInf Prtry Issr
            public string nature;                   // EntryCtrNtureCd
            public string decimxchgrate;            // TxDtls_XchgRate
            public string xchgrate;                 // TxDtls_XchgRateInf_XchgrgRate
            public string seqrep;                   // SeqRp
            /// <summary>
            /// Neither list has an initializer, so both are null until assigned. Code that reads
            /// charges or inters needs to handle null as well as empty.
            /// </summary>
            public List<Charge> charges;
            public List<Interest> inters;
        }

        /// <summary>
        /// One transaction line for an account. identry and nbdetails are ints with a default of 0,
        /// and every amount and date is a string.
        /// </summary>
        public class IntradayTransaction
        {
            public string account;          // sta_relaccunb
            public string accountcurr;      // curcode
            public string origin;           // adserver
            public string entity;           // entcode - eunacccod
            public string bank;             // UACODE - bkuacode - usualcode
            public string closingdate;      // sta_clodat
            public int identry;             // sta_ident - sta_ntryref
            public string type;             // trntypecod - proprietarytype
            public string reference;        // trnref
            public string description;      // trndesc
            public string amount;           // trnamt
            public string currency;         // trncurr - amountcurrency
            public string bookingdate;      // trnbookdate
            public string valuedate;        // trnvaldate
            public int nbdetails;           // nbdet - details present only if nbdet > 1 and includedetails = 1
            /// <summary>
            /// The running balance is text and is not computed from amount here.
            /// </summary>
            public string signedbalance;    // sta_rollbal
            /// <summary>
            /// null unless assigned, so code that reads nested fields must check it first.
            /// </summary>
            public OtherInfos otherinfos;
        }

        /// <summary>
        /// Detail search criteria. identry is a string here, although IntradayTransaction.identry
        /// is an int, so a caller passing a transaction's entry must convert it.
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
        /// Laid out the same way as sqlparamstrn, but it carries the detail filter. filter is null
        /// until assigned.
        /// </summary>
        public class sqlparamsdet
        {
            public string sortedColumn;        //jSON
            public string sortOrder;           //jSON
            public int pageSize;               //jSON
            public int currentPage;            //jSON
            public sqlfilterdet filter;
            public bool bGetCount;             // internal only
        }

        /// <summary>
        /// One detail line under a transaction. Its id is a string, and it carries its own
        /// OtherInfos, which is null unless set.
        /// </summary>
        public class IntradayDetail
        {
            public string identrydetails;   // sta_id
            public string type;         // acsttp
            public string reference;        // acsref
            public string description;      // acsdesc
            public string amount;           // acsamt
            public string currency;         // acscur
            public OtherInfos otherinfos;
        }

        /// <summary>
        /// A name and value pair, both kept as strings with no type or validation.
        /// </summary>
        public class IntradayOption
        {
            public string name;
            public string value;
        }
    }
}
