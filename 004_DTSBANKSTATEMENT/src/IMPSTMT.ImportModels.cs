/*
 * Plain data holders for imported bank statement content. They cover status records at message,
 * payment-group, per-status-tally and transaction level; notification records with their entries,
 * entry details, interest and charges; and report records with balances, interest and charges. No
 * type holds logic or a reference to another type, so records relate only through scalar values
 * that the code filling them sets property by property. Unset value-type properties read as 0,
 * false or DateTime.MinValue, which cannot be told apart from those values arriving in the input,
 * while unset strings stay null. The only non-default starting values are the -1 transaction
 * counts and the construction-time CreationDateTime on Report.
 */
using System;
using UMAPILib;



namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
    }

    //IMPORTED MESSAGE HEADER FILE
    public class MessageSts
    {
        /// <summary>
        /// Declared Int64, which is the same type as the long used by other classes here, so values
        /// move between them without conversion.
        /// </summary>
        public Int64 MsgNbrEntry { get; set; }
        public string MessageBIC { get; set; }
        public string MessageIdentification { get; set; }
        public DateTime CreationDateTime { get; set; }
        public string InitiatingPartyBIC { get; set; }
        public string InitiatingPartyOtherId { get; set; }
        public string CreditorAgentBIC { get; set; }
        public string DebtorAgentBIC { get; set; }
        /// <summary>
        /// The original message identifiers are kept as separate strings, with no link to any other
        /// record in this namespace, so matching a status back to what it answers depends on
        /// comparing these values.
        /// </summary>
        public string OriginalMessageIdentification { get; set; }
        public string OriginalMessageNameIdentification { get; set; }
        public string GroupStatus { get; set; }
        public string OriginatorName { get; set; }
        public string OriginatorId { get; set; }
        public string ReasonCode { get; set; }
        public string AdditionalInformation { get; set; }
        /// <summary>
        /// Starts at -1 instead of the default 0, so -1 means no count was assigned and 0 stays
        /// available as a real count. For example, a new MessageSts with nothing set reports -1,
        /// and one set from a count of zero reports 0.
        /// </summary>
        public Int64 OriginalNumberOfTransactions { get; set; } = -1;
    }

    /// <summary>
    /// Status record identified by OriginalPaymentInformationIdentification; it holds no reference
    /// to a MessageSts, so whoever keeps the instances must keep that pairing.
    /// </summary>
    public class RemittanceSts
    {
        public string OriginalPaymentInformationIdentification { get; set; }
        /// <summary>
        /// decimal keeps the control sum exact in base ten, so comparing it with a total of decimal
        /// amounts does not pick up binary rounding error.
        /// </summary>
        public decimal OriginalControlSum { get; set; }

        public string PaymentInformationStatus { get; set; }
        public string OriginatorName { get; set; }
        public string OriginatorId { get; set; }
        public string ReasonCode { get; set; }
        public string AdditionalInformation { get; set; }
        public string IBAN { get; set; }
        public string AccountCurrency { get; set; }
        public string AccountOwner { get; set; }
        public string Ultimate { get; set; }
        public string PaymentCurrency { get; set; }
        /// <summary>
        /// Starts at -1 like MessageSts.OriginalNumberOfTransactions; long here and Int64 there are
        /// the same type.
        /// </summary>
        public long OriginalNumberOfTransactions { get; set; } = -1;
        public DateTime ExecutionDate { get; set; }
    }

    /// <summary>
    /// Pairs one DetailedStatus with its own transaction count and control sum, kept apart from the
    /// group totals in RemittanceSts.
    /// </summary>
    public class RemittanceNbrSts
    {
        public string DetailedStatus { get; set; }
        public decimal DetailedControlSum { get; set; }

        /// <summary>
        /// Also starts at -1, so a status tally with no count given is distinguishable from a tally
        /// of zero transactions.
        /// </summary>
        public long DetailedNumberOfTransactions { get; set; } = -1;

    }

    /// <summary>
    /// One transaction's status together with copies of its original amounts, dates, mandate
    /// details and parties, all as flat properties with no nested objects.
    /// </summary>
    public class RemittanceTrnSts
    {
        public string StatusIdentification { get; set; }
        public string OriginalInstructionId { get; set; }
        public string OriginalEndToEndId { get; set; }
        public string OriginalUETR { get; set; }
        public string TransactionStatus { get; set; }
        public string OriginatorName { get; set; }
        public string OriginatorId { get; set; }
        public string ReasonCode { get; set; }
        public string AdditionalInformation { get; set; }
        public string AccountServicerReference { get; set; }
        /// <summary>
        /// Each amount has its own currency string beside it; the decimal alone carries no
        /// currency, so code reading an amount must read the matching currency property too.
        /// </summary>
        public decimal OriginalTrnInstructedAmount { get; set; }
        public string OriginalTrnInstructedAmountCurrency { get; set; }
        public decimal OriginalTrnEquivalentAmount { get; set; }
        public string OriginalTransactionEquivalentAmountCurrency { get; set; }
        public string OriginalTrnCurrencyOfTransfer { get; set; }
        /// <summary>
        /// Both the requested collection date and the requested execution date exist on every
        /// instance; whichever the input does not supply stays DateTime.MinValue.
        /// </summary>
        public DateTime OriginalTrnReqCollectionDate { get; set; }
        public DateTime OriginalTransactionReqExecutionDate { get; set; }
        public string CreditorSchemeIdentification { get; set; }
        public string InstructionPriority { get; set; }
        public string SequenceType { get; set; }
        public string CategoryPurpose { get; set; }
        public string PaymentMethod { get; set; }
        public string MandateIdentification { get; set; }
        public DateTime MandateDateofSignature { get; set; }
        public DateTime MandateFirstCollectionDate { get; set; }
        public DateTime MandateFinalCollectionDate { get; set; }
        public string MandateFrequency { get; set; }
        /// <summary>
        /// bool has no unset state, so false here also results when no amendment indicator was set.
        /// </summary>
        public bool MandateAmendmentIndicator { get; set; }
        public string OriginalMandateIdentification { get; set; }
        public string OriginalCreditorSchemeIdentification { get; set; }
        public string OriginalCreditorAgentBIC { get; set; }
        public string OriginalDebtorName { get; set; }
        public string OriginalDebtorIBAN { get; set; }
        public string OriginalDebtorAgentBIC { get; set; }
        public DateTime OriginalFinalCollectionDate { get; set; }
        public string OriginalFrequency { get; set; }
        public string RemittanceInformationUnstructured { get; set; }
        public string RemittanceInformationStructured { get; set; }
        public string UltimateDebtorName { get; set; }
        public string DebtorName { get; set; }
        public string DebtorIBAN { get; set; }
        public string DebtorAgentBIC { get; set; }
        public string UltimateCreditorName { get; set; }
        public string CreditorName { get; set; }
        public string CreditorIBAN { get; set; }
        public string CreditorAgentBIC { get; set; }
    }

    /// <summary>
    /// Same properties as EntryDetailsInterestNtf, EntryInterestRpt and EntryDetailsInterestRpt,
    /// but a separate type with no shared base, so moving data between them needs an explicit copy
    /// of each property.
    /// </summary>
    public class EntryInterestNtf
    {
        public Decimal InterestAmount { get; set; }
        public string InterestCurrency { get; set; }
        /// <summary>
        /// This class does not fix which value of the flag means credit; readers must follow the
        /// convention of the code that sets it.
        /// </summary>
        public bool CreditDebitIndicator { get; set; }
        public string InterestType { get; set; }
    }

    public class EntryDetailsInterestNtf
    {
        public Decimal InterestAmount { get; set; }
        public string InterestCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public string InterestType { get; set; }
    }

    /// <summary>
    /// One instance describes a single charge line and a single tax line next to a combined total,
    /// each amount with its own currency string, not a list of charges.
    /// </summary>
    public class EntryChargesNtf
    {
        public Decimal TotalChargesAndTaxAmount { get; set; }
        public string TotalChargesAndTaxCurrency { get; set; }
        public string ChargesType { get; set; }
        public Decimal ChargesAmount { get; set; }
        public string ChargesCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public Decimal ChargesRate { get; set; }
        public string ChargesBearer { get; set; }
        public string TaxId { get; set; }
        public Decimal TaxRate { get; set; }
        public Decimal TaxAmount { get; set; }
        public string TaxCurrency { get; set; }
    }

    /// <summary>
    /// Shape identical to EntryChargesNtf, yet a distinct type, so an entry-level charge cannot be
    /// assigned where a detail-level one is expected.
    /// </summary>
    public class EntryDetailsChargesNtf
    {
        public Decimal TotalChargesAndTaxAmount { get; set; }
        public string TotalChargesAndTaxCurrency { get; set; }
        public string ChargesType { get; set; }
        public Decimal ChargesAmount { get; set; }
        public string ChargesCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public Decimal ChargesRate { get; set; }
        public string ChargesBearer { get; set; }
        public string TaxId { get; set; }
        public Decimal TaxRate { get; set; }
        public Decimal TaxAmount { get; set; }
        public string TaxCurrency { get; set; }
    }

    /// <summary>
    /// Per-transaction detail. Its instructed, transaction and counter value blocks each repeat the
    /// same group: currency, source currency, target currency, unit currency, exchange rate,
    /// contract id and quotation date.
    /// </summary>
    public class EntryDetailsNtf
    {
        public string MessageIdentification { get; set; }
        public string PaymentInformationIdentification { get; set; }
        public string AccountServicerReference { get; set; }
        public string InstructionId { get; set; }
        public string EndToEndId { get; set; }
        public string TransactionId { get; set; }
        public string MandateId { get; set; }
        public string CheckNumber { get; set; }
        public string CMC7Z3 { get; set; }
        public string CMC7Z2 { get; set; }
        /// <summary>
        /// Stored as a string, unlike the DateTime dates in this class, so no date parsing happens
        /// on assignment and any format check falls to its readers.
        /// </summary>
        public string TeleReglementValidationDate { get; set; }
        public string TeleReglementCPOP { get; set; }
        public string TeleReglementAdhesion { get; set; }
        public string TeleReglementIndBalpaiements { get; set; }
        public string TeleReglementbankcenter { get; set; }
        public Decimal InstructedAmount { get; set; }
        public string InstructedAmountCurrency { get; set; }
        public string InstructedAmountSourceCurrency { get; set; }
        public string InstructedAmountTargetCurrency { get; set; }
        public string InstructedAmountUnitCurrency { get; set; }
        /// <summary>
        /// Stays 0 when no rate was given, so any conversion that divides by this rate must handle
        /// 0 first.
        /// </summary>
        public decimal InstructedAmountExchangeRate { get; set; }
        public string InstructedAmountExchangeContractId { get; set; }
        public DateTime InstructedAmountQuotationDate { get; set; }
        public Decimal TransactionAmount { get; set; }
        public string TransactionAmountCurrency { get; set; }
        public string TransactionAmountSourceCurrency { get; set; }
        public string TransactionAmountTargetCurrency { get; set; }
        public string TransactionAmountUnitCurrency { get; set; }
        public decimal TransactionAmountExchangeRate { get; set; }
        public string TransactionAmountExchangeContractId { get; set; }
        public DateTime TransactionAmountQuotationDate { get; set; }
        public Decimal CounterValueAmount { get; set; }
        public string CounterValueAmountCurrency { get; set; }
        public string CounterValueAmountSourceCurrency { get; set; }
        public string CounterValueAmountTargetCurrency { get; set; }
        public string CounterValueAmountUnitCurrency { get; set; }
        public decimal CounterValueAmountExchangeRate { get; set; }
        public string CounterValueAmountExchangeContractId { get; set; }
        public DateTime CounterValueAmountQuotationDate { get; set; }
        /// <summary>
        /// AvailabilityDate and AvailabilityNbOfDays are independent properties; nothing here
        /// derives one from the other.
        /// </summary>
        public DateTime AvailabilityDate { get; set; }
        public Int64 AvailabilityNbOfDays { get; set; }
        public string BTCDomainCode { get; set; }
        public string BTCFamilyCode { get; set; }
        public string BTCSubFamilyCode { get; set; }
        public string BTCLocalCode { get; set; }
        public string BTCLocalCodeIssuer { get; set; }
        public string BTCInternalCode { get; set; }
        public string InitiatingPartyName { get; set; }
        public string InitiatingPartyAddress { get; set; }
        public string InitiatingPartyCountry { get; set; }
        public string InitiatingPartyId { get; set; }
        public string DebtorName { get; set; }
        public string DebtorAddress { get; set; }
        public string DebtorCountry { get; set; }
        public string DebtorId { get; set; }
        public string DebtorAccount { get; set; }
        public string DebtorAccountCurrency { get; set; }
        public string CorrectedDebtorAccount { get; set; }
        public string UltimateDebtorName { get; set; }
        public string UltimateDebtorAddress { get; set; }
        public string UltimateDebtorCountry { get; set; }
        public string UltimateDebtorId { get; set; }
        public string CreditorName { get; set; }
        public string ShortCreditorName { get; set; }
        public string CreditorAddress { get; set; }
        public string CreditorCountry { get; set; }
        public string CreditorId { get; set; }
        public string CreditorAccount { get; set; }
        public string CreditorAccountCurrency { get; set; }
        public string CorrectedCreditorAccount { get; set; }
        public string UltimateCreditorName { get; set; }
        public string UltimateCreditorAddress { get; set; }
        public string UltimateCreditorCountry { get; set; }
        public string UltimateCreditorId { get; set; }
        public string DebtorAgentBIC { get; set; }
        public string CreditorAgentBIC { get; set; }
        public string PurposeCode { get; set; }
        public string RemittanceId { get; set; }
        public string UnstructuredRemittanceInformation { get; set; }
        public string StructuredRemittanceInformationCode { get; set; }
        public string StructuredRemittanceInformationRef { get; set; }
        public DateTime InterbankSettlementDate { get; set; }
        public Decimal TaxBaseAmount { get; set; }
        public string TaxBaseCurrency { get; set; }
        public Decimal TaxTotalAmount { get; set; }
        public string TaxTotalCurrency { get; set; }
        public string ReturnInformationOriginatorName { get; set; }
        public string ReturnInformationOriginatorId { get; set; }
        public string ReturnInformationReasonCode { get; set; }
        public string ReturnInformationReasonCode2 { get; set; }
        public string ReturnInformationAdditionalInformation { get; set; }
        public DateTime ReturnInformationTransactionInitialDate { get; set; }
        public DateTime Nextremittancedate { get; set; }
        /// <summary>
        /// Unlike the transaction counts in the status classes, this count starts at 0, so an unset
        /// value reads as zero remittances.
        /// </summary>
        public Int64 Nbremittances { get; set; }
        public string AdditionalTransactionInformation { get; set; }
    }

    /// <summary>
    /// One booked entry. Its instructed block matches EntryDetailsNtf, but the transaction and
    /// counter value blocks have no unit currency or contract id, so a copy from detail to entry
    /// drops those fields.
    /// </summary>
    public class EntryNtf
    {
        public Int64 NotificationEntryId { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// This class sets no sign convention for Amount. Direction is carried separately by
        /// CreditIndicator and ReversalIndicator, so totals built from entries need those flags as
        /// well as the amount.
        /// </summary>
        public Decimal Amount { get; set; }
        public string Currency { get; set; }
        public bool CreditIndicator { get; set; }
        public string Status { get; set; }
        public bool ReversalIndicator { get; set; }
        /// <summary>
        /// Booking and value dates are separate, and either may hold a time part; comparisons by
        /// day should use the Date component.
        /// </summary>
        public DateTime BookingDateTime { get; set; }
        public DateTime ValueDateTime { get; set; }
        public string AccountServicerReference { get; set; }
        public string PaymentInformationId { get; set; }
        public string BTCDomainCode { get; set; }
        public string BTCFamilyCode { get; set; }
        public string BTCSubFamilyCode { get; set; }
        public string BTCLocalCode { get; set; }
        public string BTCLocalCodeIssuer { get; set; }
        public string BTCInternalCode { get; set; }
        public Decimal InstructedAmount { get; set; }
        public string InstructedAmountCurrency { get; set; }
        public string InstructedAmountSourceCurrency { get; set; }
        public string InstructedAmountTargetCurrency { get; set; }
        public string InstructedAmountUnitCurrency { get; set; }
        public decimal InstructedAmountExchangeRate { get; set; }
        public string InstructedAmountExchangeContractId { get; set; }
        public DateTime InstructedAmountQuotationDate { get; set; }
        public Decimal TransactionAmount { get; set; }
        public string TransactionAmountCurrency { get; set; }
        public string TransactionAmountSourceCurrency { get; set; }
        public string TransactionAmountTargetCurrency { get; set; }
        public decimal TransactionAmountExchangeRate { get; set; }
        public DateTime TransactionAmountQuotationDate { get; set; }
        public Decimal CounterValueAmount { get; set; }
        public string CounterValueAmountCurrency { get; set; }
        public string CounterValueAmountSourceCurrency { get; set; }
        public string CounterValueAmountTargetCurrency { get; set; }
        public decimal CounterValueAmountExchangeRate { get; set; }
        public DateTime CounterValueAmountQuotationDate { get; set; }
        public string AdditionnalEntryInformation { get; set; }
        /// <summary>
        /// The portfolio fields from here to the end of the class are plain strings and dates with
        /// no validation, left null or DateTime.MinValue for entries that do not carry them.
        /// </summary>
        public DateTime PortfolioEntryDate { get; set; }
        public string EntryCode { get; set; }
        public string Acceptation { get; set; }
        public string DrawerReference { get; set; }
        public string DraweeReference { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime DueDate { get; set; }
        public string ShortLabelDomiciliation { get; set; }
    }

    /// <summary>
    /// Header for one account's notification, with period, account identifiers and credit and debit
    /// tallies; it holds no collection of EntryNtf.
    /// </summary>
    public class Notification
    {
        public string NtfAccountOwner { get; set; }
        public string NtfBICAccount { get; set; }
        public long NtfNbrEntry { get; set; }
        public string NtfLocalAccountId { get; set; }

        /// <summary>
        /// A string here but a long on Report, so code sharing source positions between the two
        /// must convert.
        /// </summary>
        public string SourcePosition { get; set; }
        public long NotificationId { get; set; }
        public string SourceNotificationId { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }
        public string IBANAccountId { get; set; }
        public string AccountId { get; set; }
        public string BranchId { get; set; }
        public string BankId { get; set; }
        public string AccountCurrency { get; set; }
        public string AccountServicerBICFI { get; set; }
        public string AccountName { get; set; }
        public string AccountOwner { get; set; }
        /// <summary>
        /// Credit and debit counts and sums are kept apart. A net figure, if both sums are stored
        /// as positive magnitudes, is credits minus debits: 150.00 and 40.00 give 110.00.
        /// </summary>
        public Int64 NbOfCreditEntries { get; set; }
        public Decimal SumOfCreditEntries { get; set; }
        public Int64 NbOfDebitEntries { get; set; }
        public Decimal SumOfDebitEntries { get; set; }
    }

    public class EntryInterestRpt
    {
        public Decimal InterestAmount { get; set; }
        public string InterestCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public string InterestType { get; set; }
    }

    public class EntryDetailsInterestRpt
    {
        public Decimal InterestAmount { get; set; }
        public string InterestCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public string InterestType { get; set; }
    }

    /// <summary>
    /// Same shape as EntryChargesNtf; the Rpt and Ntf charge types stay separate so report and
    /// notification data cannot be mixed by assignment.
    /// </summary>
    public class EntryChargesRpt
    {
        public Decimal TotalChargesAndTaxAmount { get; set; }
        public string TotalChargesAndTaxCurrency { get; set; }
        public string ChargesType { get; set; }
        public Decimal ChargesAmount { get; set; }
        public string ChargesCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public Decimal ChargesRate { get; set; }
        public string ChargesBearer { get; set; }
        public string TaxId { get; set; }
        public Decimal TaxRate { get; set; }
        public Decimal TaxAmount { get; set; }
        public string TaxCurrency { get; set; }
    }

    public class EntryDetailsChargesRpt
    {
        public Decimal TotalChargesAndTaxAmount { get; set; }
        public string TotalChargesAndTaxCurrency { get; set; }
        public string ChargesType { get; set; }
        public Decimal ChargesAmount { get; set; }
        public string ChargesCurrency { get; set; }
        public bool CreditDebitIndicator { get; set; }
        public Decimal ChargesRate { get; set; }
        public string ChargesBearer { get; set; }
        public string TaxId { get; set; }
        public Decimal TaxRate { get; set; }
        public Decimal TaxAmount { get; set; }
        public string TaxCurrency { get; set; }
    }

    /// <summary>
    /// Header for one statement report covering an account and a related account, with entry totals
    /// both overall and split into credit and debit.
    /// </summary>
    public class Report
    {
        public string ReportLocalAccountId { get; set; }
        public string ReportAccountOwner { get; set; }
        public string ReportBICAccount { get; set; }
        public long ReportNbrEntry { get; set; }
        /// <summary>
        /// Declared long here, while Notification.SourcePosition is a string.
        /// </summary>
        public long SourcePosition { get; set; }

        public long ReportId { get; set; }
        public string SourceReportId { get; set; }
        /// <summary>
        /// The statement and sequence numbers are strings, so leading zeros survive and ordering by
        /// them is textual: "10" sorts before "9".
        /// </summary>
        public string ElectronicStatementNumber { get; set; }
        public string ElectronicSequenceNumber { get; set; }
        public string LegalSequenceNumber { get; set; }
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }
        public string IBANAccountId { get; set; }
        public string AccountId { get; set; }
        public string AccountType { get; set; }
        public string AccountCurrency { get; set; }
        public string AccountOwner { get; set; }
        public string AccountOwnerId { get; set; }
        public string AccountServicerBICFI { get; set; }
        public string AccountName { get; set; }
        public string IBANRelatedAccountId { get; set; }
        public string RelatedAccountId { get; set; }
        public string RelatedAccountType { get; set; }
        public string RelatedAccountCurrency { get; set; }
        public string RelatedAccountName { get; set; }
        public long NbOfEntries { get; set; }
        public decimal SumOfEntries { get; set; }
        /// <summary>
        /// The net total's direction is held in TotalNetEntriesCreditIndicator. This class does not
        /// derive it from the credit and debit fields below, so the filling code must keep them
        /// consistent.
        /// </summary>
        public decimal TotalNetEntries { get; set; }
        public string TotalNetEntriesCurrency { get; set; }
        public bool TotalNetEntriesCreditIndicator { get; set; }
        public long NbOfCreditEntries { get; set; }
        public decimal SumOfCreditEntries { get; set; }
        public long NbOfDebitEntries { get; set; }
        public decimal SumOfDebitEntries { get; set; }
        public string AdditionnalInformation { get; set; }
        /// <summary>
        /// Set from DateTime.Now as each Report is constructed, so a report never given a creation
        /// time carries the local machine time at construction rather than DateTime.MinValue. Two
        /// reports built one second apart differ by that second.
        /// </summary>
        public DateTime CreationDateTime { get; set; } = DateTime.Now;
    }

    /// <summary>
    /// One balance line with type, amount, currency, side and date. It holds no link to a Report or
    /// account, so its owner is known only to the code holding it.
    /// </summary>
    public class Balance
    {
        public string BalanceType { get; set; }
        public decimal BalanceAmount { get; set; }
        public string BalanceCurrency { get; set; }
        /// <summary>
        /// Together with BalanceAmount, this flag gives the balance's side; the amount alone does
        /// not show whether the balance is in credit.
        /// </summary>
        public bool BalanceCreditIndicator { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue, unlike Report.CreationDateTime, which starts at the
        /// construction time.
        /// </summary>
        public DateTime BalanceDatetime { get; set; }
    }
}
