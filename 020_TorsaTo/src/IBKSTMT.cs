namespace TorsaTo
{
    using DevTrends.WCFDataAnnotations;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.ServiceModel.Web;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web.Compilation;
    using System.Xml.Serialization;
    using Belmemex.client;
    using System.Security.Principal;
    using SwaggerWcf.Attributes;
    using CorsEnabledService;
    using Sage.SCDTSCommonLib;
    using System.Security.AccessControl;

    #region InterfaceService
    /// <summary>
    /// WCF exposes only members marked OperationContract, and every member here carries it together
    /// with WebInvoke, so each method is reachable at the route in its UriTemplate. No template
    /// contains a {variable} or a query string, so the URL carries no input; everything a client
    /// sends arrives in the JSON body or in headers. Templates must stay unique per HTTP method
    /// within the contract, because WCF rejects equivalent templates when the service opens.
    /// </summary>
    [ServiceContract]
    public interface IBKSTMT
    {

        #region metadata

        /// <summary>
        /// Takes no argument, so no part of the request body is bound to a parameter. The only
        /// per-call data the contract describes for this route are the SageUser, SageWkGrp and
        /// SageAuth headers listed by the Swagger attributes. Clients address it by the literal
        /// "widgetimportparam". Renaming the C# method leaves that URL unchanged, but editing the
        /// template breaks existing callers.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "widgetimportparam",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Widget Importation Params", "Let you get params for importation widget.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.WidgetImportParamRep WidgetImportParam();

        /// <summary>
        /// With BodyStyle Bare, the JSON body is the BsPostImportReq itself. A client posts the
        /// request's fields at the top level, not nested under a "p_oDataReq" key, so the parameter
        /// name never appears on the wire. The returned BsPostImportRep is written the same way,
        /// with no wrapper object named after the operation. A second parameter would make WCF
        /// reject the contract unless the style became Wrapped, and that would change every client
        /// payload.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bspostimport",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Bank Statement Post Import", "Let you post an import bank statement.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.BsPostImportRep BsPostImport(BKSTMT.BsPostImportReq p_oDataReq);

        /// <summary>
        /// Documented as following the state of an import job, which makes it the polling partner
        /// of bspostimport. Its request type is separate from BsPostImportReq, so anything that
        /// identifies the job must travel inside BsFollowImportReq; the route itself has no path
        /// variables to carry it.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bsfollowimport",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Bank Statement Follow Import", "Let you follow importation state of your job.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.BsFollowImportRep BsFollowImport(BKSTMT.BsFollowImportReq p_oDataReq);

        /// <summary>
        /// First of three balance tiers (consolidated, bank, account). Each tier is exposed as a
        /// List route and a Histo route with its own Req/Rep pair. Because the types differ per
        /// route, changing one tier's request shape does not alter the JSON any other route
        /// accepts.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountconsolidatedbalanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Consolidated Balances List", "Let you get account consolidated balances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountConsolidatedBalancesListRep AccountConsolidatedBalancesList(BKSTMT.AccountConsolidatedBalancesListReq p_oReq);

        /// <summary>
        /// History counterpart of accountconsolidatedbalanceslist. Reads and history lookups are
        /// POST like every change in this contract, so the HTTP method never separates queries from
        /// updates. Any period or filter for the history has to be carried in
        /// AccountConsolidatedBalancesHistoReq rather than in the URL.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountconsolidatedbalanceshisto",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Consolidated Balances History", "Let you get account consolidated balances history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountConsolidatedBalancesHistoRep AccountConsolidatedBalancesHisto(BKSTMT.AccountConsolidatedBalancesHistoReq p_oReq);

        /// <summary>
        /// Bank-level tier of the account balances. It has the same shape as the consolidated pair
        /// and differs only in its route and in the BKSTMT request and response types it binds.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountbankbalanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Bank Balances List", "Let you get account bank balances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountBankBalancesListRep AccountBankBalancesList(BKSTMT.AccountBankBalancesListReq p_oReq);

        /// <summary>
        /// History route for the bank tier. Keep its template distinct from
        /// "accountbankbalanceslist": WCF matches the literal path, so two POST operations sharing
        /// one template stop the service from starting.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountbankbalanceshisto",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Bank Balances History", "Let you get account bank balances history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountBankBalancesHistoRep AccountBankBalancesHisto(BKSTMT.AccountBankBalancesHistoReq p_oReq);

        /// <summary>
        /// Per-account tier of the balance lists, the finest of the three levels the account family
        /// exposes. As with the other tiers, selection criteria live only in
        /// AccountBalancesListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountbalanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Balances List", "Let you get account balances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountBalancesListRep AccountBalancesList(BKSTMT.AccountBalancesListReq p_oReq);

        /// <summary>
        /// History for the per-account tier. It pairs with accountbalanceslist in the same way the
        /// consolidated and bank routes pair.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountbalanceshisto",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Balances History", "Let you get account balances history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountBalancesHistoRep AccountBalancesHisto(BKSTMT.AccountBalancesHistoReq p_oReq);

        /// <summary>
        /// The only route in the balance group documented as changing data, namely correcting an
        /// account balance. It uses the same POST/JSON shape as the read routes, so nothing in the
        /// contract marks it as a write. Callers, logs and proxies can tell it apart only by its
        /// route.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountbalancescorrect",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Balance Correction", "Let you get correct a balance account.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountBalancesCorrectRep AccountBalancesCorrect(BKSTMT.AccountBalancesCorrectReq p_oReq);

        /// <summary>
        /// Lists account transactions. Its documentation pairs it with accountdetailslist, which
        /// returns details for one transaction. That makes this the master side of a master/detail
        /// pair within the account family.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accounttransactionslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Transactions List", "Let you get transactions list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountTransactionsListRep AccountTransactionsList(BKSTMT.AccountTransactionsListReq p_oReq);

        /// <summary>
        /// Details for a single transaction in the account family. The route has no path variables,
        /// so the transaction is chosen through fields of AccountDetailsListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountdetailslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Details List", "Let you get details list for a transaction.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountDetailsListRep AccountDetailsList(BKSTMT.AccountDetailsListReq p_oReq);

        /// <summary>
        /// Reads the account options without a request object. Its counterpart accountoptionssave
        /// takes an AccountOptionsSaveReq, so the read and save payloads are different types. A
        /// client cannot assume that what it reads here can be posted back unchanged.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountoptionsget",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Options Get", "Let you get account options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountOptionsGetRep AccountOptionsGet();

        /// <summary>
        /// Writes the account options that accountoptionsget reads. With Bare style, the posted
        /// body must be the AccountOptionsSaveReq fields at the top level. The result comes back as
        /// AccountOptionsSaveRep rather than as the saved options type.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "accountoptionssave",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Account Options Save", "Let you save account options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AccountOptionsSaveRep AccountOptionsSave(BKSTMT.AccountOptionsSaveReq p_oReq);

        /// <summary>
        /// The intraday family mirrors the account family's list routes for balances (consolidated,
        /// bank, plain), transactions, details and options. It has no Histo or correction routes,
        /// and it adds a manual bank API trigger. This route is the plain intraday balance list.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradaybalanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Balances List", "Let you get intraday balances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayBalancesListRep IntradayBalancesList(BKSTMT.IntradayBalancesListReq p_oReq);

        /// <summary>
        /// Consolidated tier for intraday balances, the intraday counterpart of
        /// accountconsolidatedbalanceslist, with its own request and response types.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradayconsolidatedbalanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Consolidated Balances List", "Let you get intraday consolidated balances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayConsolidatedBalancesListRep IntradayConsolidatedBalancesList(BKSTMT.IntradayConsolidatedBalancesListReq p_oReq);

        /// <summary>
        /// Bank tier of intraday balances. Input arrives only through IntradayBankBalancesListReq,
        /// since the template has no variables.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradaybankbalanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Bank Balances List", "Let you get intraday bank balances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayBankBalancesListRep IntradayBankBalancesList(BKSTMT.IntradayBankBalancesListReq p_oReq);

        /// <summary>
        /// Intraday transaction list, the master side of the intradaydetailslist pair.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradaytransactionslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Transactions List", "Let you get transactions list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayTransactionsListRep IntradayTransactionsList(BKSTMT.IntradayTransactionsListReq p_oReq);

        /// <summary>
        /// Details for one intraday transaction, selected through fields of IntradayDetailsListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradaydetailslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Details List", "Let you get details list for a transaction.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayDetailsListRep IntradayDetailsList(BKSTMT.IntradayDetailsListReq p_oReq);

        /// <summary>
        /// Parameterless read of the intraday options, paired with intradayoptionssave.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradayoptionsget",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Options Get", "Let you get intraday options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayOptionsGetRep IntradayOptionsGet();

        /// <summary>
        /// Saves the intraday options. Each family has its own options route and type (account,
        /// intraday, operation, status), so saving here does not go through the account or
        /// operation option types.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradayoptionssave",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Options Save", "Let you save intraday options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayOptionsSaveRep IntradayOptionsSave(BKSTMT.IntradayOptionsSaveReq p_oReq);

        /// <summary>
        /// Takes no argument, yet it is documented as calling the bank API for intraday data by
        /// hand, so a POST here is an action rather than a lookup. The signature carries no choice
        /// of bank or account and no request key. Any scoping of what gets called rests on the
        /// documented headers.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "intradaycallbankapimanually",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Intraday Call Bank API Manually", "Let you call intraday bank api manually.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.IntradayCallBankApiManuallyRep IntradayCallBankApiManually();

        /// <summary>
        /// The operation-notification family repeats the consolidated/bank/plain tiers of the
        /// account balances, with List and Histo routes per tier. This route is the consolidated
        /// List.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationconsolidatednotificationslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Consolidated Notifications List", "Let you get operation consolidated notifications list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationConsolidatedNotificationsListRep OperationConsolidatedNotificationsList(BKSTMT.OperationConsolidatedNotificationsListReq p_oReq);

        /// <summary>
        /// History of consolidated operation notifications, the Histo partner of
        /// operationconsolidatednotificationslist.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationconsolidatednotificationshisto",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Consolidated Notifications History", "Let you get operation consolidated notifications history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationConsolidatedNotificationsHistoRep OperationConsolidatedNotificationsHisto(BKSTMT.OperationConsolidatedNotificationsHistoReq p_oReq);

        /// <summary>
        /// Bank-tier operation notifications list.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationbanknotificationslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Bank Notifications List", "Let you get operation bank notifications list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationBankNotificationsListRep OperationBankNotificationsList(BKSTMT.OperationBankNotificationsListReq p_oReq);

        /// <summary>
        /// Bank-tier operation notifications history.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationbanknotificationshisto",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Bank Notifications History", "Let you get operation bank notifications history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationBankNotificationsHistoRep OperationBankNotificationsHisto(BKSTMT.OperationBankNotificationsHistoReq p_oReq);

        /// <summary>
        /// Plain tier of the notification lists, the third level beside the consolidated and bank
        /// routes.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationnotificationslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Notifications List", "Let you get operation notifications list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationNotificationsListRep OperationNotificationsList(BKSTMT.OperationNotificationsListReq p_oReq);

        /// <summary>
        /// Returns the notification types. Unlike the parameterless lookups in this contract, it
        /// still binds a request object, OperationNotificationsTypesReq, from the JSON body.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationnotificationstypes",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Notifications Types", "Let you get operation notifications types.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationNotificationsTypesRep OperationNotificationsTypes(BKSTMT.OperationNotificationsTypesReq p_oReq);

        /// <summary>
        /// History for the plain notification tier, paired with operationnotificationslist.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationnotificationshisto",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Notifications History", "Let you get operation notifications history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationNotificationsHistoRep OperationNotificationsHisto(BKSTMT.OperationNotificationsHistoReq p_oReq);

        /// <summary>
        /// Transaction list in the operation family, the master side of operationdetailslist.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationtransactionslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Transactions List", "Let you get transactions list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationTransactionsListRep OperationTransactionsList(BKSTMT.OperationTransactionsListReq p_oReq);

        /// <summary>
        /// Details of one transaction in the operation family, chosen through
        /// OperationDetailsListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationdetailslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Details List", "Let you get details list for a transaction.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationDetailsListRep OperationDetailsList(BKSTMT.OperationDetailsListReq p_oReq);

        /// <summary>
        /// Parameterless read of the operation options.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationoptionsget",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Options Get", "Let you get operation options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationOptionsGetRep OperationOptionsGet();

        /// <summary>
        /// Saves the operation options that operationoptionsget reads, through a separate request
        /// type.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationoptionssave",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Options Save", "Let you save operation options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationOptionsSaveRep OperationOptionsSave(BKSTMT.OperationOptionsSaveReq p_oReq);


        /// <summary>
        /// Documented as fetching the data used to control an operation. Like every route it binds
        /// only the JSON body, so the operation under control is identified inside
        /// OperationGetDataToCtrlReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "operationgetdatatoctrl",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Operation Get Data To Control", "Let you control the operation.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.OperationGetDataToCtrlRep OperationGetDataToCtrl(BKSTMT.OperationGetDataToCtrlReq p_oReq);


        /// <summary>
        /// The status family lists files, remittances and transactions, and has an options get/save
        /// pair. This route lists status files.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "statusfileslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Status Files List", "Let you get status files list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.StatusFilesListRep StatusFilesList(BKSTMT.StatusFilesListReq p_oReq);

        /// <summary>
        /// Lists status remittances, with filters carried in StatusRemittancesListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "statusremittanceslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Status Remittances List", "Let you get status remittances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.StatusRemittancesListRep StatusRemittancesList(BKSTMT.StatusRemittancesListReq p_oReq);

        /// <summary>
        /// Lists status transactions. Its types are distinct from the account, intraday and
        /// operation transaction lists, so the four transaction routes can evolve separately.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "statustransactionslist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Status Transactions List", "Let you get status transactions list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.StatusTransactionsListRep StatusTransactionsList(BKSTMT.StatusTransactionsListReq p_oReq);

        /// <summary>
        /// Parameterless read of the status options.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "statusoptionsget",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Status Options Get", "Let you get status options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.StatusOptionsGetRep StatusOptionsGet();

        /// <summary>
        /// Saves the status options read by statusoptionsget.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "statusoptionssave",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Status Options Save", "Let you save status options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.StatusOptionsSaveRep StatusOptionsSave(BKSTMT.StatusOptionsSaveReq p_oReq);

        /// <summary>
        /// The export family covers definitions (list, data, per-user lists, create, update,
        /// delete, activate, deactivate), generated outputs (expgen routes) and a settings
        /// export/import pair. This route lists export definitions.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export List", "Let you get export list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportListRep ExportingExportList(BKSTMT.ExportingExportListReq p_oReq);

        /// <summary>
        /// Returns the data of one export definition, according to its documentation. The
        /// definition is selected inside ExportingExportDataReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportdata",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export List", "Let you get export data.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportDataRep ExportingExportData(BKSTMT.ExportingExportDataReq p_oReq);

        /// <summary>
        /// Documented as returning lists specific to a user. The reporting and purge families
        /// declare parallel routes with the same documentation text, but each of the three binds
        /// its own request and response types.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportforuserlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("For User List", "Let you get specific lists for a user.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportForUserListRep ExportingExportForUserList(BKSTMT.ExportingExportForUserListReq p_oReq);

        /// <summary>
        /// Creates an export definition. Create, update, delete, activate and deactivate each have
        /// separate Req/Rep types, so no single JSON shape serves all five calls.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportcreate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export Create", "Let you create an export.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportCreateRep ExportingExportCreate(BKSTMT.ExportingExportCreateReq p_oReq);

        /// <summary>
        /// Updates an export definition through ExportingExportUpdateReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportupdate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export Update", "Let you update an export.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportUpdateRep ExportingExportUpdate(BKSTMT.ExportingExportUpdateReq p_oReq);


        /// <summary>
        /// Deletes an export definition. It is distinct from expgendelete, which works on generated
        /// exports rather than on definitions.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportdelete",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export Delete", "Let you delete an export.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportDeleteRep ExportingExportDelete(BKSTMT.ExportingExportDeleteReq p_oReq);

        /// <summary>
        /// Activates an export, the counterpart of exportingexportdeactivate. Each direction
        /// carries its own request type.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportactivate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export Activate", "Let you activate an export.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportActivateRep ExportingExportActivate(BKSTMT.ExportingExportActivateReq p_oReq);

        /// <summary>
        /// Deactivates an export, the reverse of exportingexportactivate.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportingexportdeactivate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Export Deactivate", "Let you deactivate an export.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportingExportDeactivateRep ExportingExportDeactivate(BKSTMT.ExportingExportDeactivateReq p_oReq);


        /// <summary>
        /// Lists generated exports: the outputs, as opposed to the definitions that
        /// exportingexportlist returns.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "expgenlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Generated Export List", "Let you get generated export list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExpGenListRep ExpGenList(BKSTMT.ExpGenListReq p_oReq);

        /// <summary>
        /// Deletes a generated export, selected through ExpGenDeleteReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "expgendelete",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Generated Export Delete", "Let you delete generated export.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExpGenDeleteRep ExpGenDelete(BKSTMT.ExpGenDeleteReq p_oReq);

        /// <summary>
        /// Returns a generated export file. The return type is an object rather than a Stream, and
        /// the response format is Json, so the file travels as a property of ExpGenGetFileRep
        /// inside the JSON reply, not as a raw download.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "expgengetfile",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Get Generated Export File", "Let you get generated export file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExpGenGetFileRep ExpGenGetFile(BKSTMT.ExpGenGetFileReq p_oReq);


        /// <summary>
        /// By its route, the export half of a settings export/import pair. The outgoing settings
        /// come back inside ExportParamExportRep as JSON.
        /// </summary>
        [WebInvoke(Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "exportparamexport",
        BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Get Generated Export File", "Let you get generated export file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportParamExportRep ExportParamExport(BKSTMT.ExportParamExportReq p_oReq);

        /// <summary>
        /// Import half of the pair with exportparamexport. The settings to load are posted inside
        /// ExportParamImportReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "exportparamimport",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Import Export setup", "Let you get generated export file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ExportParamImportRep ExportParamImport(BKSTMT.ExportParamImportReq p_oReq);


        /// <summary>
        /// The report family mirrors the export family: list, data, per-user lists, create, update,
        /// delete, activate, deactivate, plus rptgen routes for generated reports. It has no
        /// settings export/import pair. This route lists reports.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report List", "Let you get report list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportListRep ReportingReportList(BKSTMT.ReportingReportListReq p_oReq);

        /// <summary>
        /// Returns the data of one report, selected in ReportingReportDataReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportdata",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report List", "Let you get report data.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportDataRep ReportingReportData(BKSTMT.ReportingReportDataReq p_oReq);

        /// <summary>
        /// Per-user lists for the report family, parallel to exportingexportforuserlist.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportforuserlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("For User List", "Let you get specific lists for a user.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportForUserListRep ReportingReportForUserList(BKSTMT.ReportingReportForUserListReq p_oReq);


        /// <summary>
        /// Creates a report through ReportingReportCreateReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportcreate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report Create", "Let you create a report.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportCreateRep ReportingReportCreate(BKSTMT.ReportingReportCreateReq p_oReq);

        /// <summary>
        /// Updates a report.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportupdate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report Update", "Let you update a report.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportUpdateRep ReportingReportUpdate(BKSTMT.ReportingReportUpdateReq p_oReq);


        /// <summary>
        /// Deletes a report. Generated reports are removed through rptgendelete instead.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportdelete",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report Delete", "Let you delete a report.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportDeleteRep ReportingReportDelete(BKSTMT.ReportingReportDeleteReq p_oReq);

        /// <summary>
        /// Activates a report, paired with reportingreportdeactivate.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportactivate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report Activate", "Let you activate a report.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportActivateRep ReportingReportActivate(BKSTMT.ReportingReportActivateReq p_oReq);

        /// <summary>
        /// Deactivates a report.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "reportingreportdeactivate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report Deactivate", "Let you deactivate a report.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.ReportingReportDeactivateRep ReportingReportDeactivate(BKSTMT.ReportingReportDeactivateReq p_oReq);

        /// <summary>
        /// Lists generated reports, as opposed to the definitions returned by reportingreportlist.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "rptgenlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Generated Report List", "Let you get generated report list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.RptGenListRep RptGenList(BKSTMT.RptGenListReq p_oReq);

        /// <summary>
        /// Deletes a generated report.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "rptgendelete",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Generated Report Delete", "Let you delete generated report.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.RptGenDeleteRep RptGenDelete(BKSTMT.RptGenDeleteReq p_oReq);

        /// <summary>
        /// Returns a generated report file inside RptGenGetFileRep, serialized as JSON in the same
        /// way as expgengetfile, not as a raw stream.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "rptgengetfile",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Get Generated Report File", "Let you get generated report file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.RptGenGetFileRep RptGenGetFile(BKSTMT.RptGenGetFileReq p_oReq);

        // Group Api
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "grouplist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group List", "Let you get group list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupListRep GroupList(BKSTMT.GroupListReq p_oReq);

        /// <summary>
        /// Parameterless, returning parameters for the group widget. It is the group counterpart of
        /// widgetimportparam.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "widgetgroupparam",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Widget Group Params", "Let you get params for group widget.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.WidgetGroupParamRep WidgetGroupParam();

        /// <summary>
        /// Documented as listing data such as companies, banks or accounts. The kind of data wanted
        /// has to be expressed inside GroupDataListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "groupdatalist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group List", "Let you get data list as companies, banks or accounts.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupDataListRep GroupDataList(BKSTMT.GroupDataListReq p_oReq);

        /// <summary>
        /// Creates a group through GroupCreateReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "groupcreate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group Create", "Let you get create a group.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupCreateRep GroupCreate(BKSTMT.GroupCreateReq p_oReq);

        /// <summary>
        /// Deletes a group. Its request type differs from the create and update types, so a client
        /// sends only what GroupDeleteReq declares.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "groupdelete",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group Delete", "Let you get delete a group.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupDeleteRep GroupDelete(BKSTMT.GroupDeleteReq p_oReq);


        /// <summary>
        /// Updates a group.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "groupupdate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group Update", "Let you get update a group.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupUpdateRep GroupUpdate(BKSTMT.GroupUpdateReq p_oReq);

        /// <summary>
        /// Retrieves the data of one group, which is identified inside GroupGetDataReq because the
        /// route has no variables.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "groupgetdata",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group Get Data", "Let you retrieve data for one group.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupGetDataRep GroupGetData(BKSTMT.GroupGetDataReq p_oReq);

        /// <summary>
        /// Imports groups in batch mode. The whole batch travels in one GroupImportBatchReq body
        /// and gets one GroupImportBatchRep back, so a large batch means one large request.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "groupimportbatch",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Group Import Batch", "Let you import group in batch mode.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.GroupImportBatchRep GroupImportBatch(BKSTMT.GroupImportBatchReq p_oReq);

        // Delete Api
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deletelist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Report List", "Let you get delete list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteListRep DeleteList(BKSTMT.DeleteListReq p_oReq);

        /// <summary>
        /// The purge family, whose routes are prefixed "delete", offers list, create, update,
        /// per-user lists, data, delete, activate and deactivate routes. This one creates a purge.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deletecreate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Delete Create", "Let you create a purge.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteCreateRep DeleteCreate(BKSTMT.DeleteCreateReq p_oReq);

        /// <summary>
        /// Updates a purge through DeleteUpdateReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deleteupdate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Delete Update", "Let you update a purge.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteUpdateRep DeleteUpdate(BKSTMT.DeleteUpdateReq p_oReq);

        /// <summary>
        /// Per-user lists for the purge family, parallel to the export and report routes with the
        /// same documentation.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deleteforuserlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("For User List", "Let you get specific lists for a user.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteForUserListRep DeleteForUserList(BKSTMT.DeleteForUserListReq p_oReq);

        /// <summary>
        /// Returns the data of one purge.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deletedata",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Delete Data", "Let you get purge data.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteDataRep DeleteData(BKSTMT.DeleteDataReq p_oReq);

        /// <summary>
        /// "deletedel" deletes a purge itself. The family prefix "delete" names the purge feature,
        /// so this is the route that removes one.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deletedel",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Delete Del", "Let you delete a purge.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteDelRep DeleteDel(BKSTMT.DeleteDelReq p_oReq);

        /// <summary>
        /// Activates a purge, paired with deletedeactivate.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deleteactivate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Delete Activate", "Let you activate a purge.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteActivateRep DeleteActivate(BKSTMT.DeleteActivateReq p_oReq);

        /// <summary>
        /// Deactivates a purge.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "deletedeactivate",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Delete Deactivate", "Let you deactivate a purge.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.DeleteDeactivateRep DeleteDeactivate(BKSTMT.DeleteDeactivateReq p_oReq);

        /// <summary>
        /// Returns a generated PDF inside PublishingPdfRep. Because the reply format is Json and
        /// the return type is not a Stream, the document travels inside the JSON body.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "publishingpdf",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Publishing Pdf", "Let you get generated pdf file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.PublishingPdfRep PublishingPdf(BKSTMT.PublishingPdfReq p_oReq);

        // Audit Api
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "auditoptionsget",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("Audit Options Get", "Let you get audit options.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.AuditOptionsGetRep AuditOptionsGet();

        // Monitor Api
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "monitorbanklist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("monitorbanklist", "Let you get bank list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.MonitorBankListRep MonitorBankList();

        /// <summary>
        /// The monitor family has a parameterless bank list and job list, purge and relaunch
        /// routes. This one lists jobs to monitor, filtered through MonitorJobListReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "monitorjoblist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("monitorjoblist", "Let you get job list to monitor.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.MonitorJobListRep MonitorJobList(BKSTMT.MonitorJobListReq p_oReq);

        /// <summary>
        /// Purges the monitor jobs selected in MonitorJobPurgeReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "monitorjobpurge",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("monitorjobpurge", "Let you purge monitor jobs.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.MonitorJobPurgeRep MonitorJobPurge(BKSTMT.MonitorJobPurgeReq p_oReq);

        /// <summary>
        /// Relaunches the monitor jobs selected in MonitorJobRelaunchReq. Like the purge, it
        /// changes state through the same POST/JSON shape used by the read routes.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "monitorjobrelaunch",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("monitorjobrelaunch", "Let you relaunch monitor jobs.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.MonitorJobRelaunchRep MonitorJobRelaunch(BKSTMT.MonitorJobRelaunchReq p_oReq);

        // list custom Api
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bkstmtlistcustomlist",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("bkstmtlistcustomlist", "Let you get view and filter lists.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        ListCustomListRep ListCustomList(ListCustomListReq p_oReq);

        /// <summary>
        /// The custom-list routes keep a "bkstmt" prefix in their templates and use ListCustom
        /// types that are not nested in BKSTMT. This route saves a view or a filter.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bkstmtlistcustomsave",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("bkstmtlistcustomsave", "Let you save a view or a filter.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        ListCustomSaveRep ListCustomSave(ListCustomSaveReq p_oReq);

        /// <summary>
        /// Deletes a view or a filter through ListCustomDeleteReq.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bkstmtlistcustomdelete",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("bkstmtlistcustomdelete", "Let you delete a view or a filter.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        ListCustomDeleteRep ListCustomDelete(ListCustomDeleteReq p_oReq);

        /// <summary>
        /// Saves the selection of a view or filter. This is separate from saving its definition
        /// through bkstmtlistcustomsave, and each has its own request type.
        /// </summary>
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bkstmtlistcustomselsave",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("bkstmtlistcustomselsave", "Let you save selection of a view or a filter.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        ListCustomSelSaveRep ListCustomSelSave(ListCustomSelSaveReq p_oReq);


        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "bkstmtcopyrightsget",
            BodyStyle = WebMessageBodyStyle.Bare)]
        [SwaggerWcfPath("bkstmtcopyrightsget", "Let you get copyrights option.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        [OperationContract]
        BKSTMT.BkstmtCopyrightsGetRep BkstmtCopyrightsGet(BKSTMT.BkstmtCopyrightsGetReq p_oReq);
        #endregion<!-- metadata -->
    }
    #endregion<!-- InterfaceService -->
}
