using System;
using System.Collections.Generic;

namespace DTSBANKSTATEMENT
{
    #region IMPORT

    /// <summary>
    /// One entry of an intraday report. It repeats the amount groups of Entry but carries the bank
    /// transaction codes in the shorter BTC* names. Unset dates read as DateTime.MinValue and unset
    /// amounts and rates as zero, the same as on Entry.
    /// </summary>
    public class EntryRpt
    {
        /// <summary>
        /// Numeric key of the report entry. It is zero until something assigns it, because long
        /// defaults to zero.
        /// </summary>
        public long ReportEntryId { get; set; }

        /// <summary>
        /// The number of the entry.
        /// This number is has a remittanceinfo tag in the XML file V10.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// The amount of the note entry.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// The currency of the note entry.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Credit or debit entry.
        /// </summary>
        public bool CreditIndicator { get; set; }

        /// <summary>
        /// True if the entry is reversed
        /// </summary>
        public bool ReversalIndicator { get; set; }

        /// <summary>
        /// The status of the entry. Valid values are:
        /// BOOK: Entry has been applied.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The booking daciminge of the note entry.
        /// </summary>
        public DateTime BookingDateTime { get; set; }

        /// <summary>
        /// The value date of the entry
        /// </summary>
        public DateTime ValueDateTime { get; set; }

        /// <summary>
        /// The reference assigned by the servicing institution to the entry.
        /// </summary>
        public string AccountServicerReference { get; set; }

        /// <summary>
        /// BTC Domain
        /// </summary>
        public string BTCDomainCode { get; set; }

        /// <summary>
        /// BTC Family
        /// </summary>
        public string BTCFamilyCode { get; set; }

        /// <summary>
        /// BTC Subfamily
        /// </summary>
        public string BTCSubFamilyCode { get; set; }

        /// <summary>
        /// The amount of money to be moved between the debtor and creditor, before deduction of charges, expressed in the currency as ordered by the initiating party.
        /// </summary>
        public decimal InstructedAmount { get; set; }

        /// <summary>
        /// The currency of the instructed amount.
        /// </summary>
        public string InstructedAmountCurrency { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string InstructedAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string InstructedAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string InstructedAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal InstructedAmountExchangeRate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string InstructedAmountExchangeContractId { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime InstructedAmountQuotationDate { get; set; }

        /// <summary>
        /// The amount of money moved between the instructing agent and the instructed agent.
        /// </summary>
        public decimal TransactionAmount { get; set; }

        /// <summary>
        /// The currency of the transaction amount.
        /// </summary>
        public string TransactionAmountCurrency { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string TransactionAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string TransactionAmountTargetCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal TransactionAmountExchangeRate { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime TransactionAmountQuotationDate { get; set; }

        /// <summary>
        /// The result of the conversion of the amount and currency into the account currency.
        /// </summary>
        public decimal CounterValueAmount { get; set; }

        /// <summary>
        /// The currency of the counter value amount.
        /// </summary>
        public string CounterValueAmountCurrency { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string CounterValueAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string CounterValueAmountTargetCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal CounterValueAmountExchangeRate { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime CounterValueAmountQuotationDate { get; set; }

        /// <summary>
        /// Further details of the entry
        /// </summary>
        public string AdditionnalEntryInformation { get; set; }

        /// <summary>
        /// Proprietary bank transaction code to identify the underlying transaction in the format as defined by the issuer used 
        /// to identify the underlying transaction, when RCMAG message is used.
        /// </summary>
        /// <example>MARF</example>
        public string BTCInternalCode { get; set; }
        /// <summary>
        /// Detailed bank transaction code used to identify the underlying transaction, when camt.053 message is used.
        /// </summary>
        public string BTCLocalCode { get; set; }
        /// <summary>
        /// Kept alongside the report entry so it can be linked to the customer payment, in the same
        /// way as Entry.PaymentInformationId.
        /// </summary>
        public string PaymentInformationId { get; set; }
        /// <summary>
        /// Held as an int, not a bool, so it can take more than two states. The meaning of each
        /// value is set wherever the field is filled.
        /// </summary>
        public int BalanceIndicator { get; set; }
        /// <summary>
        /// Whether this figure is signed or paired with BalanceIndicator for its direction is
        /// decided wherever it is filled. Nothing in this class ties the two together.
        /// </summary>
        public decimal Balance { get; set; }

    }
    /// <summary>
    /// Transaction level details under a report entry. The Batch* fields only describe the parent
    /// entry when that entry groups several transactions. For a single transaction they stay null,
    /// zero or false.
    /// </summary>
    public class EntryDetailsRpt
    {
        /// <summary>
        /// The unique message identification assigned by the instructing party to unambiguously identify the batch or message group if applicable.
        /// </summary>
        public string BatchMessageIdentification { get; set; }

        /// <summary>
        /// The unique payment information identification to unambiguously identify the payment information block within a batch or message group if applicable. 
        /// </summary>
        public string BatchPaymentInformationIdentification { get; set; }

        /// <summary>
        /// The number of payment transactions detailed in the message batch.
        /// </summary>
        public long BatchNumberOfTransactions { get; set; }

        /// <summary>
        /// The total amount of the main entry if the entry contains a batch.
        /// </summary>
        public decimal BatchTotalAmount { get; set; }

        /// <summary>
        /// The currency of the batch total amount.
        /// </summary>
        public string BatchTotalAmountCurrency { get; set; }

        /// <summary>
        /// True if total entry is the sum of the entry credit (if false the total entry is the sum of the entry debit)
        /// </summary>
        public bool  BatchCreditIndicator { get; set; }

        /// <summary>
        /// The reference assigned by the sending account servicing agent to unambiguously identify the message.
        /// </summary>
        public string MessageIdentification { get; set; }

        /// <summary>
        /// The reference assigned by the sending account servicing agent to unambiguously identify the account report.
        /// </summary>
        public string AccountServiceReference { get; set; }

        /// <summary>
        /// The unique payment information identification assigned by the debtor agent to unambiguously identify the transaction.
        /// </summary>
        public string PaymentInformationIdentification { get; set; }

        /// <summary>
        /// The unique instruction identification assigned by the instructing party for the instructed party.
        /// </summary>
        public string InstructionId { get; set; }

        /// <summary>
        /// The unique end to end identification of the transaction assigned by the initiating party.
        /// </summary>
        public string EndToEndId { get; set; }

        /// <summary>
        /// The unique identification, as assigned by the first instructing agent, to unambiguously identify the transaction.
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        ///  The unique identification of the mandate, or other type of contract, assigned by the initiating party to unambiguously identify the mandate.
        /// </summary>
        public string MandateId { get; set; }

        /// <summary>
        /// The unique identification of the cheque as printed on the cheque.
        /// </summary>
        public string CheckNumber { get; set; }

        /// <summary>
        /// The amount of money to be moved between the debtor and creditor, before deduction of charges, expressed in the currency as ordered by the initiating party.
        /// </summary>
        public decimal InstructedAmount { get; set; }

        /// <summary>
        /// Currency in which the instructed amount is denominated.
        /// </summary>
        public string InstructedAmountCurrency { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string InstructedAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string InstructedAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string InstructedAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal InstructedAmountExchangeRate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string InstructedAmountExchangeContractId { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime InstructedAmountQuotationDate { get; set; }

        /// <summary>
        /// The amount of money moved between the instructing agent and the instructed agent.
        /// </summary>
        public decimal TransactionAmount { get; set; }

        /// <summary>
        /// Currency in which the transaction amount is denominated.
        /// </summary>
        public string TransactionAmountCurrency { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string TransactionAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string TransactionAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string TransactionAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal TransactionAmountExchangeRate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string TransactionAmountExchangeContractId { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime TransactionAmountQuotationDate { get; set; }


        /// <summary>
        /// The result of the conversion of the amount and currency into the account currency.
        /// </summary>
        public decimal CounterValueAmount { get; set; }

        /// <summary>
        /// Currency in which the counter value amount is denominated in the account currency.
        /// </summary>
        public string CounterValueAmountCurrency { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string CounterValueAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string CounterValueAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string CounterValueAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal CounterValueAmountExchangeRate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string CounterValueAmountExchangeContractId { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime CounterValueAmountQuotationDate { get; set; }

        /// <summary>
        /// Date on which the funds will be credited on the creditor's account.
        /// </summary>
        public DateTime AvailabilityDate { get; set; }

        /// <summary>
        /// BTC Domain
        /// </summary>
        public string BTCDomainCode { get; set; }

        /// <summary>
        /// BTC Family
        /// </summary>
        public string BTCFamilyCode { get; set; }

        /// <summary>
        /// BTC Subfamily
        /// </summary>
        public string BTCSubFamilyCode { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>
        public string InitiatingPartyName { get; set; }

        /// <summary>
        /// Information that locates the initiator of the transaction.
        /// </summary>
        public string InitiatingPartyAddress { get; set; }

        /// <summary>
        /// Country of the address of the initiator of the transaction.
        /// </summary>
        public string InitiatingPartyCountry { get; set; }

        /// <summary>
        /// Any unique and common identifier used by the initiator of the transaction for identification.
        /// </summary>
        public string InitiatingPartyId { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>
        public string DebtorName { get; set; }

        /// <summary>
        /// Information that locates and identifies the source of funds for the transaction.
        /// </summary>
        public string DebtorAddress { get; set; }

        /// <summary>
        /// Country of the address of the source of funds of the transaction.
        /// </summary>
        public string DebtorCountry { get; set; }

        /// <summary>
        /// Any unique and common identifier alowing to identify the source of funds of the transaction.
        /// </summary>
        public string DebtorId { get; set; }

        /// <summary>
        /// Unique and unambiguous identifier for the account.
        /// </summary>
        public string DebtorAccount { get; set; }

        /// <summary>
        /// The currency of the debtor account.
        /// </summary>
        public string DebtorAccountCurrency { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>        
        public string UltimateDebtorName { get; set; }

        /// <summary>
        /// Information that locates the ultimate debtor for the transaction.
        /// </summary>
        public string UltimateDebtorAddress { get; set; }

        /// <summary>
        /// Country of the address of the ultimate debtor for the transaction.
        /// </summary>
        public string UltimateDebtorCountry { get; set; }

        /// <summary>
        /// Any unique and common identifier used by the ultimate debtor for identification.
        /// </summary>
        public string UltimateDebtorId { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>        
        public string CreditorName { get; set; }

        /// <summary>
        /// Information that locates the receiver of the transaction.
        /// </summary>
        public string CreditorAddress { get; set; }

        /// <summary>
        /// Country of the address of the receiver of the transaction.
        /// </summary>
        public string CreditorCountry { get; set; }

        /// <summary>
        /// Any unique and common identifier used by the receiver for identification.
        /// </summary>
        public string CreditorId { get; set; }

        /// <summary>
        /// Unique and unambiguous identifier for the account.
        /// </summary>
        public string CreditorAccount { get; set; }

        /// <summary>
        /// The currency of the creditor account.
        /// </summary>
        public string CreditorAccountCurrency { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary> 
        public string UltimateCreditorName { get; set; }

        /// <summary>
        /// Information that locates and identifies the ultimate creditor for the transaction.
        /// </summary>
        public string UltimateCreditorAddress { get; set; }

        /// <summary>
        /// Country of the address of the ultimate creditor for the transaction.
        /// </summary>
        public string UltimateCreditorCountry { get; set; }

        /// <summary>
        /// Any unique and common identifier alowing to identify the ultimate creditor of the transaction.
        /// </summary>
        public string UltimateCreditorId { get; set; }

        /// <summary>
        /// Unique and unambiguous identification of the financial institution processing the debit side of the transaction.
        /// </summary>
        public string DebtorAgentBIC { get; set; }

        /// <summary>
        /// Unique and unambiguous identification of the financial institution processing the credit side of the transaction.
        /// </summary>
        public string CreditorAgentBIC { get; set; }

        /// <summary>
        /// Underlying reason for the payment transaction, as published in an external purpose code list.
        /// </summary>
        public string PurposeCode { get; set; }
        /// <summary>
        /// Unique reference, as assigned by the creditor
        /// </summary>
        public string RemittanceId { get; set; }
        /// <summary>
        /// Information supplied to enable the matching/reconciliation of an entry with the items 
        /// that the payment is intended to settle, such as commercial invoices in an accounts' receivable system
        /// </summary>
        public string UnstructuredRemittanceInformation { get; set; }
        /// <summary>
        /// Specifies the type of financial document to which the remittance advice refers.
        /// </summary>
        public string StructuredRemittanceInformationCode { get; set; }

        /// <summary>
        /// Unique reference, as assigned by the creditor, to unambiguously refer to the document.
        /// </summary>
        public string StructuredRemittanceInformationRef { get; set; }

        /// <summary>
        /// Date on which the amount of money ceases to be available to the agent that owes it and when the amount of money becomes available to the agent to which it is due.
        /// </summary>
        public DateTime InterbankSettlementDate { get; set; }

        /// <summary>
        /// Specifies the reason for the return, coded.
        /// </summary>
        public string ReturnInformationReasonCode { get; set; }

        /// <summary>
        /// Specifies the reason for the additional transaction return information, in free text.
        /// </summary>
        public string ReturnInformationAdditionalInformation { get; set; }

        /// <summary>
        /// Further details of the entry.
        /// </summary>
        public string AdditionalTransactionInformation { get; set; }

        /// <summary>
        /// Number of days between the expected availability date of an entry and the settlement date.
        /// </summary>
        /// <example>1</example>
        public Int32 AvailabilityNbOfDays { get; set; }

        /// <summary>
        /// Proprietary bank transaction code to identify the underlying transaction in the format as defined by the issuer used 
        /// to identify the underlying transaction, when RCMAG message is used.
        /// </summary>
        /// <example>MARF</example>
        public string BTCInternalCode { get; set; }
    }

    /// <summary>
    /// Interest attached to an entry. It has the same shape as EntryDetailsInterest, so a field
    /// added to one should be added to the other or the two levels will drift apart.
    /// </summary>
    public class EntryInterest
    {
        /// <summary>
        ///Total interest amount in document currency.
        /// </summary>
        public decimal InterestAmount { get; set; }

        /// <summary>
        /// Document currency.
        /// </summary>
        public string InterestCurrency { get; set; }

        /// <summary>
        /// Credit or debit indicator.
        /// </summary>
        public bool CreditDebitIndicator { get; set; }

        /// <summary>
        /// Free text to charecterize the interest amount.
        /// </summary>
        public string InterestType { get; set; }
    }

    /// <summary>
    /// Interest at the transaction detail level. It mirrors EntryInterest field for field.
    /// </summary>
    public class EntryDetailsInterest
    {
        /// <summary>
        ///Total interest amount in document currency.
        /// </summary>
        public decimal InterestAmount { get; set; }

        /// <summary>
        /// Document currency.
        /// </summary>
        public string InterestCurrency { get; set; }

        /// <summary>
        /// Credit or debit indicator.
        /// </summary>
        public bool CreditDebitIndicator { get; set; }

        /// <summary>
        /// Free text to charecterize the interest amount.
        /// </summary>
        public string InterestType { get; set; }
    }

    /// <summary>
    /// Charges and taxes at the entry level. TotalChargesAndTaxAmount is stored as received and is
    /// not derived here from ChargesAmount and TaxAmount, so the three values need not add up. For
    /// example, 5.00 in charges and 1.00 in tax may sit beside any total.
    /// </summary>
    public class EntryCharges
    {
        /// <summary>
        /// Total amount of tax and charge in document currency.
        /// </summary>
        public decimal TotalChargesAndTaxAmount { get; set; }
        /// <summary>
        /// Document currency.
        /// </summary>
        public string TotalChargesAndTaxCurrency { get; set; }
        /// <summary>
        /// Specifies the type of the charge amount.
        /// </summary>
        public string ChargesType { get; set; }
        /// <summary>
        /// Total charge amount in document currency.
        /// </summary>
        public decimal ChargesAmount { get; set; }
        /// <summary>
        /// Document currency.
        /// </summary>
        public string ChargesCurrency { get; set; }
        /// <summary>
        /// Indicates whether the charges have a debit or credit impact on the account.
        /// </summary>
        public bool CreditDebitIndicator { get; set; }
        /// <summary>
        /// Percentage used to calculate the charge based on a rate.
        /// </summary>
        public decimal ChargesRate { get; set; }
        /// <summary>
        /// The party that holds the charge.
        /// </summary>
        public string ChargesBearer { get; set; }
        /// <summary>
        /// Unique identification as assigned by the creditor for the case to whom the subject entry are related.
        /// </summary>
        public string TaxId { get; set; }
        /// <summary>
        /// Rate used to calculate the amount of tax due, when applicable.
        /// </summary>
        public decimal TaxRate { get; set; }
        /// <summary>
        /// Total amount of the tax contributions applied on the transaction.
        /// </summary>
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// TAx currency.
        /// </summary>
        public string TaxCurrency { get; set; }
    }

    /// <summary>
    /// Charges and taxes at the transaction detail level. It mirrors EntryCharges, and like that
    /// class its total is independent of the charge and tax parts.
    /// </summary>
    public class EntryDetailsCharges
    {
        /// <summary>
        /// Total amount of tax and charge in document currency.
        /// </summary>
        public decimal TotalChargesAndTaxAmount { get; set; }
        /// <summary>
        /// Document currency.
        /// </summary>
        public string TotalChargesAndTaxCurrency { get; set; }
        /// <summary>
        /// Specifies the type of the charge amount.
        /// </summary>
        public string ChargesType { get; set; }
        /// <summary>
        /// Total charge amount in document currency.
        /// </summary>
        public decimal ChargesAmount { get; set; }
        /// <summary>
        /// Document currency.
        /// </summary>
        public string ChargesCurrency { get; set; }
        /// <summary>
        /// Indicates whether the charges have a debit or credit impact on the account.
        /// </summary>
        public bool CreditDebitIndicator { get; set; }
        /// <summary>
        /// Percentage used to calculate the charge based on a rate.
        /// </summary>
        public decimal ChargesRate { get; set; }
        /// <summary>
        /// The party that holds the charge.
        /// </summary>
        public string ChargesBearer { get; set; }
        /// <summary>
        /// Unique identification as assigned by the creditor for the case to whom the subject entry are related.
        /// </summary>
        public string TaxId { get; set; }
        /// <summary>
        /// Rate used to calculate the amount of tax due, when applicable.
        /// </summary>
        public decimal TaxRate { get; set; }
        /// <summary>
        /// Total amount of the tax contributions applied on the transaction.
        /// </summary>
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// TAx currency.
        /// </summary>
        public string TaxCurrency { get; set; }
    }

    /// <summary>
    /// Transaction details under a statement entry. As in EntryDetailsRpt, the debtor and creditor
    /// accounts are strings, so account identifiers that contain letters can be kept.
    /// </summary>
    public class EntryDetails
    {
        /// <summary>
        /// The unique instruction identification assigned by the instructing party for the instructed party.
        /// </summary>
        public String InstructionId { get; set; }

        /// <summary>
        /// The unique end to end identification of the transaction assigned by the initiating party.
        /// </summary>
        public String EndToEndId { get; set; }

        /// <summary>
        /// The unique identification, as assigned by the first instructing agent, to unambiguously identify the transaction.
        /// </summary>
        public String TransactionId { get; set; }

        /// <summary>
        ///  The unique identification of the mandate, or other type of contract, assigned by the initiating party to unambiguously identify the mandate.
        /// </summary>
        public string MandateId { get; set; }

        /// <summary>
        /// The unique identification of the cheque as printed on the cheque.
        /// </summary>
        public string CheckNumber { get; set; }

        /// <summary>
        /// The amount of money to be moved between the debtor and creditor, before deduction of charges, expressed in the currency as ordered by the initiating party.
        /// </summary>
        public decimal InstructedAmount { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string InstructedAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string InstructedAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string InstructedAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal InstructedAmountExchangeRate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string InstructedAmountExchangeContractId { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime InstructedAmountQuotationDate { get; set; }

        /// <summary>
        /// The amount of money moved between the instructing agent and the instructed agent.
        /// </summary>
        public decimal TransactionAmount { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string TransactionAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string TransactionAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string TransactionAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal TransactionAmountExchangeRate { get; set; }

        /// <summary>
        /// The result of the conversion of the amount and currency into the account currency.
        /// </summary>
        public decimal CounterValueAmount { get; set; }

        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string CounterValueAmountSourceCurrency { get; set; }

        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string CounterValueAmountTargetCurrency { get; set; }

        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string CounterValueAmountUnitCurrency { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal CounterValueAmountExchangeRate { get; set; }

        /// <summary>
        /// Date on which the funds will be credited on the creditor's account.
        /// </summary>
        public DateTime AvailabilityDate { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>
        public String DebtorName { get; set; }

        /// <summary>
        /// Information that locates and identifies a specific address, as defined by postal services.
        /// </summary>
        public String DebtorAddress { get; set; }

        /// <summary>
        /// Unique and unambiguous identification of a party.
        /// </summary>
        public String DebtorId { get; set; }

        /// <summary>
        /// Unique identification, as assigned by an identification scheme, of a party.
        /// </summary>
        public string DebtorCode { get; set; }

        /// <summary>
        /// Unique and unambiguous identifier for the account.
        /// </summary>
        public string DebtorAccount { get; set; }

        /// <summary>
        /// Unique and unambiguous identification as assigned by the account servicing institution for the account.
        /// </summary>
        public string DebtorAccountId { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>        
        public String UltimateDebtorName { get; set; }

        /// <summary>
        /// Information that locates and identifies a specific address, as defined by postal services.
        /// </summary>
        public String UltimateDebtorAddress { get; set; }

        /// <summary>
        /// Unique and unambiguous identification of a party.
        /// </summary>
        public String UltimateDebtorId { get; set; }

        /// <summary>
        /// Unique identification, as assigned by an identification scheme, of a party.
        /// </summary>
        public string UltimateDebtorCode { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>        
        public String CreditorName { get; set; }

        /// <summary>
        /// Information that locates and identifies a specific address, as defined by postal services.
        /// </summary>
        public String CreditorAddress { get; set; }

        /// <summary>
        /// Unique and unambiguous identification of a party.
        /// </summary>
        public String CreditorId { get; set; }

        /// <summary>
        /// Unique identification, as assigned by an identification scheme, of a party.
        /// </summary>
        public string CreditorCode { get; set; }

        /// <summary>
        /// Unique and unambiguous identifier for the account.
        /// </summary>
        public string CreditorAccount { get; set; }

        /// <summary>
        /// Unique and unambiguous identification as assigned by the account servicing institution for the account.
        /// </summary>
        public string CreditorAccountId { get; set; }

        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary> 
        public String UltimateCreditorName { get; set; }

        /// <summary>
        /// Information that locates and identifies a specific address, as defined by postal services.
        /// </summary>
        public String UltimateCreditorAddress { get; set; }

        /// <summary>
        /// Unique and unambiguous financial institution identification.
        /// </summary>
        public String UltimateCreditorAnyBIC { get; set; }

        /// <summary>
        /// Unique and unambiguous identification of a party.
        /// </summary>
        public String UltimateCreditorId { get; set; }

        /// <summary>
        /// Unique identification, as assigned by an identification scheme, of a party.
        /// </summary>
        public string UltimateCreditorCode { get; set; }

        /// <summary>
        /// Underlying reason for the payment transaction, as published in an external purpose code list.
        /// </summary>
        public string PurposeCode { get; set; }

        /// <summary>
        /// Information supplied to enable the matching/reconciliation of an entry with the items 
        /// that the payment is intended to settle, such as commercial invoices in an accounts' receivable system, in an unstructured form.
        /// </summary>
        public string RemittanceInformation { get; set; }
        /// <summary>
        /// Unique reference, as assigned by the creditor, to unambiguously refer to the document.
        /// </summary>
        public string RemittanceInformationRef { get; set; }

        /// <summary>
        /// Date on which the amount of money ceases to be available to the agent that owes it and when the amount of money becomes available to the agent to which it is due.
        /// </summary>
        public DateTime InterbankSettlementDate { get; set; }

        /// <summary>
        /// Amount of money that constitutes the basis for the calculation of the tax (eg, duty, tax, fee).
        /// </summary>
        public decimal TaxBaseAmount { get; set; }

        /// <summary>
        /// Total amount of money of the tax action/instruction details (tax plus related tax details).
        /// </summary>
        public decimal TaxTotalAmount { get; set; }

        /// <summary>
        /// Currency of the base amount used for the calculation of the tax (eg, duty, tax, fee).
        /// </summary>
        public String TaxBaseCurrency { get; set; }

        /// <summary>
        /// Currency in which the tax (eg, duty, tax, fee) total amount is intended.
        /// </summary>
        public String TaxTotalCurrency { get; set; }

        /// <summary>
        /// Specifies the further nature of the return of the transaction as reported by the sending account service provider.
        /// </summary>
        public string ReturnInformationCode { get; set; }

        /// <summary>
        /// Specifies the identification of the location of the party handling the returned transaction.
        /// </summary>
        public string ReturnInformationAnyBIC { get; set; }

        /// <summary>
        /// Specifies the reason for the return, coded.
        /// </summary>
        public string ReturnInformationReasonCode { get; set; }

        /// <summary>
        /// Specifies the nature of the payment transaction.
        /// </summary>
        public string NatureofthePayment { get; set; }


        /// <summary>
        /// The amount of digits of the decimal part of the exchange rate.
        /// </summary>
        public Int32 DecimalExchangeRate { get; set; }

        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// Sequence of presentation of the debits.
        /// </summary>
        public string SequenceofPresentation { get; set; }

        /// <summary>
        /// The reference assigned by the sending account servicing agent to unambiguously identify the message.
        /// </summary>
        public string MessageIdentification { get; set; }

        /// <summary>
        /// The reference assigned by the sending account servicing agent to unambiguously identify the account report.
        /// </summary>
        public string AccountServiceReference { get; set; }

        /// <summary>
        /// The unique payment information identification assigned by the debtor agent to unambiguously identify the transaction.
        /// </summary>
        public string PaymentInformationIdentification { get; set; }

        /// <summary>
        /// Currency in which the instructed amount is denominated.
        /// </summary>
        public string InstructedAmountCurrency { get; set; }

        /// <summary>
        /// Currency in which the transaction amount is denominated.
        /// </summary>
        public string TransactionAmountCurrency { get; set; }

        /// <summary>
        /// Currency in which the counter value amount is denominated.
        /// </summary>
        public string CounterValueAmountCurrency { get; set; }

        /// <summary>
        /// Number of days between the expected availability date of an entry and the settlement date.
        /// </summary>
        /// <example>1</example>
        public Int32 AvailabilityNbOfDays { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime CounterValueAmountQuotationDate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string CounterValueAmountExchangeContractId { get; set; }

        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime TransactionAmountQuotationDate { get; set; }

        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string TransactionAmountExchangeContractId { get; set; }

        #region BTC

        /// <summary>
        /// Bank transaction code associated with the underlying transaction, in the format as defined by the ISO external code lists.
        /// </summary>
        /// <example>PMNT</example>
        public string BankTransactionCode { get; set; }

        /// <summary>
        /// High level identification of the underlying transaction in format as defined by the issue of the ISO code list Band Transaction Family Code.
        /// </summary>
        /// <example>PMND</example>
        public string BankTransactionFamilyCode { get; set; }

        /// <summary>
        /// Sub category identification of the underlying transaction in the format as defined by the issuer used to 
        /// to identify the underlying transaction bank transaction domain family code subfamily code.
        /// </summary>
        /// <example>STAT</example>
        public string BankTransactionSubFamilyCode { get; set; }

        /// <summary>
        /// Detailed identification of the underlying transaction in language as defined by the issuer used 
        /// to identify the underlying transaction, above and beyond the bank transaction code, family and sub family.
        /// </summary>
        /// <example>IJSWIFT-003</example>
        public string BankTransactionLocalCode { get; set; }

        /// <summary>
        /// Proprietary de facto code list published by a community
        /// </summary>
        /// <example>IJSWIFT</example>
        public string BankTransactionLocalCodeIssuer { get; set; }

        /// <summary>
        /// Proprietary bank transaction code to identify the underlying transaction in the format as defined by the issuer used 
        /// to identify the underlying transaction, when RCMAG message is used.
        /// </summary>
        /// <example>MARF</example>
        public string BankTransactionInternalCode { get; set; }


        #endregion



    }

    /// <summary>
    /// One booked line of a statement. Amount and Currency are the booked figures, and the
    /// instructed, transaction and counter value groups below carry the same movement expressed in
    /// other currencies with their own rate and quotation date. Because DateTime and decimal are
    /// value types, a date the source did not supply reads as DateTime.MinValue and an absent
    /// amount or rate reads as zero, so a zero rate cannot be told apart from a missing one.
    /// </summary>
    public class Entry
    {
        /// <summary>
        /// The technical identifier of the statement entry (TVR.IDT)
        /// </summary>
        public long StatementEntryId { get; set; }

        /// <summary>
        /// The amount of the note entry.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// The currency of the note entry.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Credit or debit entry.
        /// </summary>
        public bool CreditIndicator { get; set; }

        /// <summary>
        /// True if the entry is re versed
        /// </summary>
        public bool ReversalIndicator { get; set; }

        /// <summary>
        /// The number of the entry associated with the "CtDbCd" field in standard export in CRG (STMTEXP).
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Deprecated replaced by Booking date time.
        /// The booking date of the note entry.
        /// </summary>
        public DateTime BookingDateTime { get; set; }

        /// <summary>
        /// The value date of the entry
        /// </summary>
        public DateTime ValueDateTime { get; set; }

        #region BTC

        /// <summary>
        /// Bank transaction code associated with the underlying transaction, in the format as defined by the ISO external code lists.
        /// </summary>
        /// <example>PMNT</example>
        public string BankTransactionCode { get; set; }

        /// <summary>
        /// High level identification of the underlying transaction in format as defined by the issue of the ISO code list Band Transaction Family Code.
        /// </summary>
        /// <example>PMND</example>
        public string BankTransactionFamilyCode { get; set; }

        /// <summary>
        /// Sub category identification of the underlying transaction in the format as defined by the issuer used 
        /// to identify the underlying transaction bank transaction domain family code subfamily code.
        /// </summary>
        /// <example>STAT</example>
        public string BankTransactionSubFamilyCode { get; set; }

        /// <summary>
        /// Detailed identification of the underlying transaction in language as defined by the issuer used 
        /// to identify the underlying transaction, above and beyond the bank transaction code, family and sub family.
        /// </summary>
        /// <example>IJSWIFT-003</example>
        public string BankTransactionLocalCode { get; set; }

        /// <summary>
        /// Proprietary de facto code list published by a community
        /// </summary>
        /// <example>IJSWIFT</example>
        public string BankTransactionLocalCodeIssuer { get; set; }


        #endregion

        /// <summary>
        /// "Additional information about the entry, such as a payment method or the type of statement entry (e.g. cheque deposit, payment method, etc.)".
        /// </summary>
        public string AdditionalInformation { get; set; }

        /// <summary>
        /// "Unique identification of the payment associated with this book-entry, as sent by the customer."
        /// </summary>
        public string PaymentInformationId { get; set; }

        /// <summary>
        /// "Unique identification of the payment assigned by the institution to link the unitary entries to the payment initialized by the customer."
        /// </summary>
        public string AccountServicerReference { get; set; }

        /// <summary>
        /// "Number of transactions represented by the entry (1 for unbatched entries and the number of entries aggregated within the batch for batched entries)"
        /// </summary>
        public long NumberOfTransactions { get; set; }

        /// <summary>
        /// Describes additional information that will enable the account owner to
        /// fully understand the underlying nature of the transaction.
        /// </summary>
        public string AdditionalTransactionInformation { get; set; }

        /// <summary>
        /// Identifies with YES or NO whether fees or taxes were applied for this transaction.
        /// </summary>
        /// <example>YES</example>
        public string Subjecttofees { get; set; }

        /// <summary>
        /// proprietary bank transaction code to identify the underlying transaction in the format as defined by the issuer used 
        /// to identify the underlying transaction, when RCMAG message is used.
        /// </summary>
        /// <example>MARF</example>
        public string BankTransactionInternalCode { get; set; }

        #region Amount Details
        /// <summary>
        /// The amount of money to be moved between the debtor and creditor, before deduction of charges, expressed in the currency as ordered by the initiating party.
        /// </summary>
        public decimal InstructedAmount { get; set; }
        /// <summary>
        /// The currency of the instructed amount.
        /// </summary>
        public string InstructedAmountCurrency { get; set; }
        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string InstructedAmountSourceCurrency { get; set; }
        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string InstructedAmountTargetCurrency { get; set; }
        /// <summary>
        /// If rate is quoted as the amount of source currency for a certain amount of target currency, then target currency is the unit currency.
        /// If rate is quoted as the amount of target currency for a certain amount of source currency, then source currency is the unit currency.
        /// </summary>
        public string InstructedAmountUnitCurrency { get; set; }
        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal InstructedAmountExchangeRate { get; set; }
        /// <summary>
        /// The identification of the exchange contract concluded between the parties involved.
        /// </summary>
        public string InstructedAmountExchangeContractId { get; set; }
        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime InstructedAmountQuotationDate { get; set; }
        /// <summary>
        /// The amount of money moved between the instructing agent and the instructed agent.
        /// </summary>
        public decimal TransactionAmount { get; set; }
        /// <summary>
        /// The currency of the transaction amount.
        /// </summary>
        public string TransactionAmountCurrency { get; set; }
        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string TransactionAmountSourceCurrency { get; set; }
        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string TransactionAmountTargetCurrency { get; set; }
        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal TransactionAmountExchangeRate { get; set; }
        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime TransactionAmountQuotationDate { get; set; }
        /// <summary>
        /// The result of the conversion of the amount and currency into the account currency.
        /// </summary>
        public decimal CounterValueAmount { get; set; }
        /// <summary>
        /// The currency of the anticipated value amount.
        /// </summary>
        public string CounterValueAmountCurrency { get; set; }
        /// <summary>
        /// Currency from which the amount is converted is required to indicate the source currency.
        /// </summary>
        public string CounterValueAmountSourceCurrency { get; set; }
        /// <summary>
        /// Currency into which the amount is converted is required to indicate the target currency.
        /// </summary>
        public string CounterValueAmountTargetCurrency { get; set; }
        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal CounterValueAmountExchangeRate { get; set; }
        /// <summary>
        /// The date at which the exchange rate is quoted for the conversion of an amount from one currency into another.
        /// </summary>
        public DateTime CounterValueAmountQuotationDate { get; set; }

        /// <summary>
        /// Identifies with YES or NO whether amount is including or excluding fees or taxes are applied for this transaction.
        /// </summary>
        /// <example>YES</example>
        public string Netofcharges{ get; set; }
        #endregion

    }

    /// <summary>
    /// Header of one imported statement, holding the account identification and the opening,
    /// closing, closing available and forward available balances. Each balance keeps its sign in a
    /// separate credit indicator, so the amount is meant to be read together with that indicator.
    /// </summary>
    public class Statement
    {
        /// <summary>
        /// Owner text carried with the statement next to AccountOwner. The two are separate
        /// properties and are not kept in step here.
        /// </summary>
        public string StatementAccountOwner { get; set; }

        /// <summary>
        /// BIC related to the account as carried on the statement. It is held separately from
        /// BICAccountId, and the two are not kept in step here.
        /// </summary>
        public string StatementBICAccount { get; set; }

        /// <summary>
        /// Entry count for this statement. It is not checked here against any list of entries.
        /// </summary>
        public long StatementNbrEntry { get; set; }

        /// <summary>
        /// Local account identifier, kept apart from IBANAccountId and AccountId.
        /// </summary>
        public string StatementLocalAccountId { get; set; }

        /// <summary>
        /// Name of the source format the statement was read from.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Position of this statement within its source, which can be used to keep statements in
        /// file order.
        /// </summary>
        public long SourcePosition { get; set; }

        /// <summary>
        /// The identification provided by the bank (field STADT.STATEMENTID)
        /// </summary>
        public long StatementId { get; set; }
        /// <summary>
        /// Statement identifier as text, kept beside the numeric StatementId so identifiers that
        /// are not numeric are not lost.
        /// </summary>
        public string SourceStatementId { get; set; }

        /// <summary>
        /// Sequence number kept as text, so leading zeros are preserved.
        /// </summary>
        public string ElectronicSequenceNumber { get; set; }

        /// <summary>
        /// Set automatically in databridge.
        /// </summary>
        public string IBANAccountId { get; set; }

        /// <summary>
        /// The account number (field BNKACT.ACCOUNTNUMBER...)
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// The bank id
        /// </summary>
        public string BankId { get; set; }

        /// <summary>
        /// The branch id
        /// </summary>
        public string BranchId { get; set; }

        /// <summary>
        /// The currency of the account (field BNKACT.CURRENCY)
        /// </summary>
        public string AccountCurrency { get; set; }

        /// <summary>
        /// The possessor of the account (STADT.NAME field)
        /// </summary>
        public string AccountOwner { get; set; }

        /// <summary>
        /// Display name of the account, held separately from AccountOwner.
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// The amount of the opening balance.
        /// </summary>
        public decimal OpeningBalanceAmount { get; set; }

        /// <summary>
        /// The currency of the opening balance.
        /// </summary>
        public string OpeningBalanceCurrency { get; set; }

        /// <summary>
        /// If it's a credit the value is "true"
        /// </summary>
        public bool OpeningBalanceCreditIndicator { get; set; }

        /// <summary>
        /// The date of the opening balance
        /// </summary>
        public DateTime OpeningBalanceDateTime { get; set; }

        /// <summary>
        /// The amount of the closing balance.
        /// </summary>
        public decimal ClosingBalanceAmount { get; set; }

        /// <summary>
        /// The currency of the closing balance.
        /// </summary>
        public string ClosingBalanceCurrency { get; set; }

        /// <summary>
        /// If it's a credit the value is "true"
        /// </summary>
        public bool ClosingBalanceCreditIndicator { get; set; }

        /// <summary>
        /// The date of the closing balance
        /// </summary>
        public DateTime ClosingBalanceDateTime { get; set; }

        /// <summary>
        /// The amount of the closing available balance.
        /// </summary>
        public decimal ClosingAvailableBalanceAmount { get; set; }

        /// <summary>
        /// The currency of the closing available balance.
        /// </summary>
        public string ClosingAvailableBalanceCurrency { get; set; }

        /// <summary>
        /// If it's a credit the value is "true"
        /// </summary>
        public bool ClosingAvailableBalanceCreditIndicator { get; set; }

        /// <summary>
        /// The date of the closing available balance
        /// </summary>
        public DateTime ClosingAvailableBalanceDateTime { get; set; }

        /// <summary>
        /// The available balance at the end of the statement month or day.
        /// </summary>
        public decimal ForwardAvailableBalanceAmount { get; set; }

        /// <summary>
        /// The currency of the of the available balance at the end of the statement month or day.
        /// </summary>
        public string ForwardAvailableBalanceCurrency { get; set; }

        /// <summary>
        /// . If it's a credit the value is "true"
        /// </summary>
        public bool ForwardAvailableBalanceCreditIndicator { get; set; }

        /// <summary>
        /// The date of the available balance at the end of the statement month or day.
        /// </summary>
        public DateTime ForwardAvailableBalanceDateTime { get; set; }

        /// <summary>
        /// BIC of the account, held separately from StatementBICAccount.
        /// </summary>
        public string BICAccountId { get; set; }

        /// <summary>
        /// The date the statement is created (field STADT.CREADATE)
        /// </summary>
        public DateTime CreationDateTime { get; set; } = DateTime.Now;
    }
    /// <summary>
    /// Class for the STATEMENT importtyp (there is one record for the one, plus an array of statements)
    /// </summary>
    public class ImpStatement
    {
        /// <summary>
        /// Import status record for one statement file. The lower case names are used as they
        /// stand, and error is only meaningful for the status value that marks a failure.
        /// </summary>
        public string ibanaccountid { get; set; }
        /// <summary>
        /// Statement identifier as text, unlike the numeric Statement.StatementId.
        /// </summary>
        public string statementid { get; set; }
        public string bicbank { get; set; }
        public string cptecompany { get; set; }
        public string cptecurrency { get; set; }
        /// <summary>
        /// Count of entries in the imported statement. It defaults to zero when nothing is set.
        /// </summary>
        public long nbrentry { get; set; }
        public DateTime closingbalancedatetime { get; set; }
        public DateTime creadate { get; set; }
        public string status { get; set; }
        public string error { get; set; }

    }

    /// <summary>
    /// Import status record for an intraday report. It links to a statement through statementid and
    /// has no closing balance date, unlike ImpStatement.
    /// </summary>
    public class ImpReport
    {
        public string ibanaccountid { get; set; }
        public string reportid { get; set; }
        public string statementid { get; set; }
        public string bicbank { get; set; }
        public string cptecompany { get; set; }
        public string cptecurrency { get; set; }
        /// <summary>
        /// Count of entries in the imported report.
        /// </summary>
        public long nbrentry { get; set; }
        public DateTime creadate { get; set; }
        public string status { get; set; }
        public string error { get; set; }

    }

    /// <summary>
    /// Import status record for a notification, with the same fields as ImpReport apart from the
    /// identifier.
    /// </summary>
    public class ImpNotification
    {
        public string ibanaccountid { get; set; }
        public string notificationid { get; set; }
        public string bicbank { get; set; }
        public string cptecompany { get; set; }
        public string cptecurrency { get; set; }
        public long nbrentry { get; set; }
        public DateTime creadate { get; set; }
        public string status { get; set; }
        public string error { get; set; }

    }

    /// <summary>
    /// Import status record at the message level. It has no account fields, so a single record can
    /// cover several accounts.
    /// </summary>
    public class ImpMessage
    {
        public string messageid { get; set; }
        public string bicbank { get; set; }
        public long nbrentry { get; set; }
        public DateTime creadate { get; set; }
        public string status { get; set; }
        public string error { get; set; }

    }

    #endregion
    /// <summary>
    /// Outcome of one import run. ErrorCode, ErrorString and ErrorMessage are separate fields and
    /// none of them is filled from the others, so whatever reports errors has to set the one its
    /// consumers read. The counts default to zero.
    /// </summary>
    public class Root
    {
        /// <summary>
        /// The generic type of message (camt.053.001.02, camt.052.001.02, camt.054.001.02, MT940, MT942)
        /// </summary>
        public String GenericType { get; set; }
        /// <summary>
        /// The original type of message (V10, camt.053.001.03, camt.053.001.02, camt.052.001.02, camt.054.001.02, MT940, MT942)
        /// </summary>
        public String SourceType { get; set; }
        /// <summary>
        /// The number of statements
        /// </summary>
        public long NbofStatements { get; set; }
        /// <summary>
        /// The number of entries within all the statements.
        /// </summary>
        public long NbofEntries { get; set; }
        /// <summary>
        /// The error code in case of error.
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// The error message in case of error.
        /// </summary>
        public string ErrorString { get; set; }
        /// <summary>
        /// The error message in case of error.
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// The log of the operation.
        /// </summary>
        public String Log { get; set; }
        /// <summary>
        /// Address of logfile.
        /// </summary>
        public string LogFileAddress { get; set; }
        /// <summary>
        /// Address of source file.
        /// </summary>
        public string SourceAddress { get; set; }

    }
    #region EXPORTRPT
    /// <summary>
    /// Common settings of a report definition. These are public fields, not properties, so they
    /// serialize and bind differently from the property based classes above.
    /// </summary>
    public class ExpRptCommon
    {
        /// <summary>
        /// Key of the report definition.
        /// </summary>
        public long rptid;
        public string lastactionuser;
        public string origin;
        public string foruser;
        /// <summary>
        /// Type and subtype are plain integers, and their allowed values are fixed where they are
        /// read.
        /// </summary>
        public int type;
        public int subtype;
        public string name;
        public string title;
        public int format;
        /// <summary>
        /// Locale identifier as an integer.
        /// </summary>
        public int lcid;
        public bool active;
    }


    /// <summary>
    /// Selection used when deleting imported entries. The period fields are kept as strings and are
    /// interpreted wherever they are consumed.
    /// </summary>
    public class DelData
    {
        /// <summary>
        /// The fields ending in ope are a second period kept apart from the import period.
        /// </summary>
        public string imppertyp;
        public string curimpperval;
        public string fiximpdatefrom;
        public string fiximpdateto;
        public string curimppervalope;
        public string fiximpdatefromope;
        public string fiximpdatetoope;
        /// <summary>
        /// Held as a string rather than a bool. It appears alongside accounts, which lists specific
        /// accounts.
        /// </summary>
        public string allaccounts;
        /// <summary>
        /// The list is not created here, so it stays null until it is assigned.
        /// </summary>
        public List<string> accounts;
    }

    /// <summary>
    /// Selection, grouping and sort keys for a report. sort1 to sort3 give up to three sort levels.
    /// </summary>
    public class RptData
    {
        public string imppertyp;
        public string curimpperval;
        public string fiximpdatefrom;
        public string fiximpdateto;
        public string allaccounts;
        /// <summary>
        /// The list is not created here, so it stays null until it is assigned.
        /// </summary>
        public List<string> accounts;
        public string group;
        public string subgroup;
        public string sort1;
        public string sort2;
        public string sort3;

    }
    /// <summary>
    /// Selection for exporting entries, combining an import period, an operation date period, a not
    /// yet exported flag and a list of fields to export.
    /// </summary>
    public class ExportData
    {
        public string imppertyp;
        public string curimpperval;
        public string fiximpdatefrom;
        public string fiximpdateto;
        public string curopedateperval;
        public string fixopedatedatefrom;
        public string fixopedatedateto;
        /// <summary>
        /// A flag stored as a string, like allaccounts.
        /// </summary>
        public string onlynotexported;
        public string allaccounts;
        /// <summary>
        /// The list is not created here, so it stays null until it is assigned.
        /// </summary>
        public List<string> accounts;
        /// <summary>
        /// The fields to write to the export. The list is not created here, so it stays null until
        /// it is assigned.
        /// </summary>
        public List<string> fields;
    }

    #endregion

}
