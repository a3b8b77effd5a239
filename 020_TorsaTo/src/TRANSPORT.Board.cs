using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    /// <summary>
    /// Request/reply classes of the transport dashboard, the client list and the contract
    /// deletion, written from the operations that use them.
    /// </summary>
    public partial class TRANSPORT : ITRANSPORT
    {
        #region Dashboard

        /// <summary>
        /// A board as stored in BCPDASHBOARD/BCPDASHBOARDDATA: one data row per setting.
        /// </summary>
        public class TrsprtBoard
        {
            public string id;
            public string description;
            public string isdefault;
            public string evtperiod;
            public string evtnbpaysuccess;
            public string evtnbpayfailed;
            public string evtnbstmtsuccess;
            public string evtnbstmtfailed;
            public string statevolnbpaybank;
            public string statevolnbpaybankperiod;
            public string statevolnbstmtbank;
            public string statevolnbstmtbankperiod;
            public string statereppaybank;
            public string statereppaybankperiod;
            public string staterepstmtbank;
            public string staterepstmtbankperiod;
            public string staterepfilesservbank;
            public string staterepfilesservbankperiod;
            public List<TrsprtBoardLayoutData> layout;
        }

        public class TrsprtBoardListRep
        {
            public List<TrsprtBoard> boards;
            public Erreur error;
        }

        /// <summary>
        /// Settings of a board; the count settings are "0" or "1" and bound as TSHORT.
        /// </summary>
        public class TrsprtBoardSettings
        {
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Is default board : 0 for FALSE (default), 1 for TRUE")]
            public string isdefault { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "TODAY", "LAST7DAYS", "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST7DAYS", Required = false, Description = "Events period : TODAY, LAST7DAYS (default), LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISWEEK, THISMONTH, THISSEMESTER, THISYEAR")]
            public string evtperiod { get; set; } = "LAST7DAYS";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of payments sent : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbpaysuccess { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of payments failed : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbpayfailed { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of statements received : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbstmtsuccess { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of statements failed : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbstmtfailed { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show evolution of number of payments by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbpaybank { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = false, Description = "Period : LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbpaybankperiod { get; set; } = "LAST12MONTHS";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show evolution of number of statements by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbstmtbank { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = false, Description = "Period : LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbstmtbankperiod { get; set; } = "LAST12MONTHS";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show repartition of payments by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statereppaybank { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST30DAYS", Required = false, Description = "Period : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string statereppaybankperiod { get; set; } = "LAST30DAYS";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show repartition of statements by bank : 0 for FALSE (default), 1 for TRUE")]
            public string staterepstmtbank { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST30DAYS", Required = false, Description = "Period : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string staterepstmtbankperiod { get; set; } = "LAST30DAYS";

            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show repartition of files by service and bank : 0 for FALSE (default), 1 for TRUE")]
            public string staterepfilesservbank { get; set; } = "0";

            [DataMember]
            [EnsureElementInList(new[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST30DAYS", Required = false, Description = "Period : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string staterepfilesservbankperiod { get; set; } = "LAST30DAYS";
        }

        public class TrsprtBoardCreateReq : TrsprtBoardSettings
        {
            [DataMember]
            [Required]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "My board", Required = true, Description = "Board description")]
            public string description { get; set; }
        }

        public class TrsprtBoardCreateRep
        {
            public string id;
            public Erreur error;
        }

        public class TrsprtBoardUpdateReq : TrsprtBoardSettings
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "1003", Required = true, Description = "Dashboard id")]
            public string id { get; set; }
        }

        public class TrsprtBoardUpdateRep
        {
            public Erreur error;
        }

        public class TrsprtBoardDeleteReq
        {
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new[] { "1", "2" }, Required = true, Description = "Dashboard id list")]
            public string[] idlist { get; set; }
        }

        public class TrsprtBoardDeleteRep
        {
            public Erreur error;
        }

        /// <summary>
        /// One widget position in the grid: i names the widget, x and y its place, w and h its size.
        /// </summary>
        public class TrsprtBoardLayoutData
        {
            [DataMember]
            [Required]
            public string i;
            [DataMember]
            public int x;
            [DataMember]
            public int y;
            [DataMember]
            public int w;
            [DataMember]
            public int h;
        }

        public class TrsprtBoardLayoutReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "1003", Required = true, Description = "Dashboard id")]
            public string id { get; set; }

            [DataMember]
            [Required]
            public List<TrsprtBoardLayoutData> layout;
        }

        public class TrsprtBoardLayoutRep
        {
            public Erreur error;
        }

        public class TrsprtBoardStatVolumeReq
        {
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "PAYSUCCESS", "PAYFAILED", "STMTSUCCESS", "STMTFAILED" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "PAYSUCCESS", Required = true, Description = "Type of volume : PAYSUCCESS, PAYFAILED, STMTSUCCESS, STMTFAILED")]
            public string type { get; set; }

            [DataMember]
            [EnsureElementInList(new[] { "TODAY", "LAST7DAYS", "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST7DAYS", Required = false, Description = "Period : TODAY, LAST7DAYS (default), LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISWEEK, THISMONTH, THISSEMESTER, THISYEAR")]
            public string period { get; set; } = "LAST7DAYS";
        }

        public class TrsprtBoardStatVolumeData
        {
            public string nbfiles;
        }

        public class TrsprtBoardStatVolumeRep
        {
            public TrsprtBoardStatVolumeData data;
            public Erreur error;
        }

        public class TrsprtBoardStatGraphReq
        {
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "VOLNBPAYBANK", "VOLNBSTMTBANK", "REPPAYBANK", "REPSTMTBANK", "REPFILESSERVBANK" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "REPPAYBANK", Required = true, Description = "Type of graph : VOLNBPAYBANK, VOLNBSTMTBANK, REPPAYBANK, REPSTMTBANK, REPFILESSERVBANK")]
            public string type { get; set; }

            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISMONTH", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = true, Description = "Period : LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISMONTH, THISSEMESTER, THISYEAR")]
            public string period { get; set; }
        }

        /// <summary>
        /// One point of a graph: the bank, the day (or direction and service for
        /// REPFILESSERVBANK) and the count.
        /// </summary>
        public class TrsprtBoardStatGraphData
        {
            public string group;
            public string dateorservice;
            public string nb;
        }

        public class TrsprtBoardStatGraphRep
        {
            public List<TrsprtBoardStatGraphData> data;
            public Erreur error;
        }

        #endregion

        #region Clients

        /// <summary>
        /// Identification part of a client creation (the other fields are in TRANSPORT.ServiceTypes.cs).
        /// </summary>
        public partial class TrsprtAdmRefClientCreateReq
        {
            [Required]
            [DataMember]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "CLIENT1", Required = true, Description = "Alias")]
            public string alias { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Name of CLIENT1", Required = false, Description = "Name")]
            public string description { get; set; }

            [DataMember]
            [StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12 rue des alouettes", Required = false, Description = "Address 1")]
            public string addr1 { get; set; }

            [DataMember]
            [StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Batiment 1 Etage 3", Required = false, Description = "Address 2")]
            public string addr2 { get; set; }

            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "37550", Required = false, Description = "Zip code")]
            public string cp { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAINT AVERTIN", Required = false, Description = "City")]
            public string city { get; set; }
        }

        /// <summary>
        /// Who may use a client (VPS_CLIENTUSER): a user (0) or a profile (1).
        /// </summary>
        public class ClientPermission
        {
            [Required]
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Type (0 for user, 1 for profile)")]
            public string type { get; set; }

            [Required]
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "XRT", Required = true, Description = "User or profile code")]
            public string name { get; set; }
        }

        public class TrsprtAdmRefClientListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
        }

        public class ClientInfo
        {
            public string alias;
            public string description;
            public string addr1;
            public string addr2;
            public string cp;
            public string city;
            public string country;
            public string phone;
            public string bic;
            public string bic12;
            public string dn;
            public string bict;
            public string bic12t;
            public string dnt;
            public List<ClientPermission> permissions;
            public string nbcontracts;
        }

        public class TrsprtAdmRefClientListRep
        {
            public List<ClientInfo> listitem;
            public List<string> um_users;
            public List<string> um_profiles;
            public Erreur error;
        }

        #endregion

        #region Bank contracts

        public class BankCntrKey
        {
            [Required]
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            [Required]
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "EBICS", Required = true, Description = "Protocol")]
            public string protocol { get; set; }
        }

        public class BankCntrDeleteReq
        {
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "Contracts to delete")]
            public List<BankCntrKey> deletecntr { get; set; }
        }

        public class BankCntrDeleteRep
        {
            public Erreur error;
        }

        #endregion

        /// <summary>
        /// Address of the e-banking site with the single sign-on token.
        /// </summary>
        public class RedirectToXrtEbankingRep
        {
            public string url;
            public Erreur error;
        }
    }
}
