/*
 * Field-only classes model a nested intraday report: an Intraday holds a list of reports, and each
 * report holds a list of entries. WebClientEx is a WebClient whose requests use its Timeout value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using System.Net;
using System.Web.Script.Serialization;
using System.Security.Cryptography.X509Certificates;


namespace CYVOVO
{
    class IntradayEntry
    {
        public int ReportEntryId;
        public string Reference;
        public decimal Amount;
        public int BalanceIndicator;
        public decimal Balance;
        public string Currency;
        public bool CreditIndicator;
        public DateTime BookingDateTime;
        public DateTime ValueDateTime;
        public string BTCLocalCode;
        public string AdditionnalEntryInformation;
    }
    class IntradayReport
    {
        public string ReportLocalAccountId;
        public int SourcePosition;
        public string ReportAccountOwner;
        public string ReportBICAccount;
        public int ReportId;
        public string SourceReportId;
        public DateTime CreationDateTime;
        public string IBANAccountId;
        public string AccountId;
        public string AccountCurrency;
        public string AdditionnalInformation;

        public List<IntradayEntry> Entry;
    }

    /// <summary>
    /// NbofReports and NbofEntries are stored apart from the Report list, and nothing here keeps
    /// them equal to its size.
    /// </summary>
    class Intraday
    {
        public string GenericType;
        public string SourceType;
        public int NbofReports;
        public int NbofEntries;
        public string SourceAddress;
        public List<IntradayReport> Report;
    }
    class WebClientEx : WebClient
    {
        public int Timeout { get; set; }

        /// <summary>
        /// WebClient calls this for each request, so every request it makes gets the current
        /// Timeout in milliseconds.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest w = base.GetWebRequest(uri);
            w.Timeout = this.Timeout;
            ((HttpWebRequest)w).ReadWriteTimeout = this.Timeout;
            return w;
        }
    }
}
