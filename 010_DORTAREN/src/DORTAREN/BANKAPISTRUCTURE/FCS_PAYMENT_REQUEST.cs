/*
 * Flat public-field records with no logic. TRANSACTION holds one payment's debtor, creditor,
 * agent, account, reference and date details, all as strings except the amount.
 * FCS_PAYMENT_REQUEST wraps a single TRANSACTION, and LIST_FCS_PAYMENT_REQUEST carries a List of
 * them.
 */
using System.Collections.Generic;

namespace DORTAREN.BANKAPISTRUCTURE
{

	public class TRANSACTION
	{
		public string DebtorName;
		public string DebtorAddressLine1;
		public string DebtorAddressLine2;
		public string DebtorCountryCode;
		public string DebtorIdType;
		public string DebtorId;
		public string DebtorAgentBIC;
		public string DebtorAgentCountryCode;
		public string DebtorAcctId;
		public string DebtorAcctType;
		public string CreditorCode;
		public string CreditorName;
		public string CreditorAddressLine1;
		public string CreditorAddressLine2;
		public string CreditorCountryCode;
		public string CreditorIdType;
		public string CreditorId;
		public string CreditorNationalId;
		public string CreditorAgtBIC;
		public string CreditorAgtCountryCode;
		public string CreditorAcctId;
		public string CreditorAcctType;
		/// <summary>
		/// This is the only non-string field, and it holds a double; the currency is kept
		/// separately in TransactionTransfertCurrency.
		/// </summary>
		public double TransactionAmount;
		public string TransactionTransfertCurrency;
		public string TransactionReference;
		public string TransactionExecutionDate;
		public string TransactionReason;
		public string TransactionUrgentIndicator;
	}

	public class FCS_PAYMENT_REQUEST
	{
		public TRANSACTION transaction;
	}
	public class LIST_FCS_PAYMENT_REQUEST
	{
		public List<TRANSACTION> Transaction;
	}
}
