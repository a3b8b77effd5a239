using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Contains default access rights properties.
	///</summary>
	public class DataParamsUpdatePassword : IDataParamsUpdatePassword
    {
		/// <summary>
		/// Use SQL Server trusted connection: 0 or 1 (boolean)
		/// </summary>
		public int bTrustedConnection {get; set;}

		/// <summary>
		/// Minimum number of digits in password
		/// </summary>
		public int iAccountsMinDigitsInPassword {get; set;}

		/// <summary>
		/// Minimum number of upper case letters in password
		/// </summary>
		public int iAccountsMinCapLettersInPassword {get; set;}

		/// <summary>
		/// Minimum password length
		/// </summary>
		public int iAccountsMinPasswordLength {get; set;}

		/// <summary>
		/// Count of past passwords per customer
		/// </summary>
		public int iAccountsCheckPasswordsHistoryLength {get; set;}

		/// <summary>
		/// Check passwords differ from user name: 0 or 1 (boolean)
		/// </summary>
		public int bAccountsCheckPasswordsDifferFromUserName {get; set;}

		/// <summary>
		/// Initial customer password
		/// </summary>
		public string sAccountsDefaultPassword {get; set;}

		/// <summary>
		/// Validity period type of initial password
		/// </summary>
		public int iAccountsDefaultPasswordValidityPeriodType {get; set;}

		/// <summary>
		/// Initial password validity
		/// </summary>
		public int iAccountsDefaultPasswordValidityPeriodCount {get; set;}

		/// <summary>
		/// Validity period type of customer password
		/// </summary>
		public int iAccountsPasswordValidityPeriodType {get; set;}

		/// <summary>
		/// Customer password validity period
		 /// </summary>
		public int iAccountsPasswordValidityPeriodCount {get; set;}

		/// <summary>
		/// Account suspension threshold
		/// </summary>
		 public int iAccountsLockoutAfterAttemtsCount {get; set;}

		/// <summary>
		/// Type of account suspension
		/// </summary>
		public int iAccountsLockoutPeriodType {get; set;}

		/// <summary>
		/// Duration of account suspension
		 /// </summary>
		public int iAccountsLockoutPeriodCount {get; set;}
	}
}
