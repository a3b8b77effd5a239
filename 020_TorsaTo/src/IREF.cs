namespace TorsaTo
{
    using System;
    using System.Collections.Generic;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Web;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Script.Serialization;
    using DevTrends.WCFDataAnnotations;
    using CYVOVO;
    using DORTAREN;
    using LORDENEX;
    using Sage.SCDTSCommonLib;
    using SwaggerWcf.Attributes;
    using UMAPILib;
    using XRTLogin;
    
    /// <summary>
    /// Module REF Service Interface
    /// </summary>
    [ServiceContract]
    internal interface IREF
    {
        #region Copyrights methods (REF)

        /// <summary>
        /// Gets copyrights option
        /// </summary>
        /// <param name="p_oReq">Request</param>
        /// <returns>Response</returns>
        [SwaggerWcfPath("Referential Copyrights Get", "Let you get copyrights option.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refcopyrightsget", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefCopyrightsGetRep RefCopyrightsGet(REF.RefCopyrightsGetReq p_oReq);

        #endregion


        #region Company Methods (REF)

        /// <summary>
        /// Returns Company list.
        /// </summary>
        [SwaggerWcfPath("refcompanylist", "Let you get company list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refcompanylist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefCompanyListRep RefCompanyList();

        /// <summary>
        /// Returns filter values for Company List.
        /// </summary>
        [SwaggerWcfPath("refcompanylistfilters", "Let you get filter values for company list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refcompanylistfilters", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefCompanyListFiltersRep RefCompanyListFilters();

        /// <summary>
        /// Creates a Company.
        /// </summary>
        [SwaggerWcfPath("refcompanycreate", "Let you create a company.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refcompanycreate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefCompanyCreateRep RefCompanyCreate(REF.RefCompanyCreateReq p_oReq);

        /// <summary>
        /// Updates the Company.
        /// </summary>
        [SwaggerWcfPath("refcompanyupdate", "Let you update a company.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refcompanyupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefCompanyUpdateRep RefCompanyUpdate(REF.RefCompanyUpdateReq p_oReq);

        /// <summary>
        /// Deletes the Company.
        /// </summary>
        [SwaggerWcfPath("refcompanydelete", "Let you delete a company.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refcompanydelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefCompanyDeleteRep RefCompanyDelete(REF.RefCompanyDeleteReq p_oReq);

        #endregion


        #region Bank Methods (REF)

        /// <summary>
        /// Returns Bank list.
        /// </summary>
        [SwaggerWcfPath("refbanklist", "Let you get bank list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbanklist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBankListRep RefBankList();

        /// <summary>
         /// Returns filter values for Bank List.
         /// </summary>
        [SwaggerWcfPath("refbanklistfilters", "Let you get filter values for bank list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbanklistfilters", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBankListFiltersRep RefBankListFilters();

        /// <summary>
        /// Creates a Bank.
        /// </summary>
        [SwaggerWcfPath("refbankcreate", "Let you create a bank.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbankcreate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBankCreateRep RefBankCreate(REF.RefBankCreateReq p_oReq);

        /// <summary>
        /// Updates a Bank.
        /// </summary>
        [SwaggerWcfPath("refbankupdate", "Let you update a bank.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbankupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBankUpdateRep RefBankUpdate(REF.RefBankUpdateReq p_oReq);

        /// <summary>
        /// Deletes a Bank.
        /// </summary>
        [SwaggerWcfPath("refbankdelete", "Let you delete a bank.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbankdelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBankDeleteRep RefBankDelete(REF.RefBankDeleteReq p_oReq);

        #endregion


        #region Branch Methods (REF)

        /// <summary>
        /// Returns Branch list.
        /// </summary>
        [SwaggerWcfPath("refbranchlist", "Let you get branch list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbranchlist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBranchListRep RefBranchList();

        /// <summary>
        /// Returns filter values for Branch List.
        /// </summary>
        [SwaggerWcfPath("refbranchlistfilters", "Let you get filter values for branch list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbranchlistfilters", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBranchListFiltersRep RefBranchListFilters();

        /// <summary>
        /// Creates a Bank's Branch.
        /// </summary>
        [SwaggerWcfPath("refbranchcreate", "Let you create a branch.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbranchcreate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBranchCreateRep RefBranchCreate(REF.RefBranchCreateReq p_oReq);

        /// <summary>
        /// Updates a Bank's Branch.
        /// </summary>
        [SwaggerWcfPath("refbranchupdate", "Let you update a branch.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbranchupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBranchUpdateRep RefBranchUpdate(REF.RefBranchUpdateReq p_oReq);

        /// <summary>
        /// Deletes a Bank's Branch.
        /// </summary>
        [SwaggerWcfPath("refbranchdelete", "Let you delete a branch.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refbranchdelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefBranchDeleteRep RefBranchDelete(REF.RefBranchDeleteReq p_oReq);

        #endregion


        #region Account Methods (REF)

        /// <summary>
        /// Returns Account list.
        /// </summary>
        [SwaggerWcfPath("refaccountlist", "Let you get account list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refaccountlist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefAccountListRep RefAccountList();

        /// <summary>
        /// Returns filter values for Account List.
        /// </summary>
        [SwaggerWcfPath("refaccountlistfilters", "Let you get filter values for account list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refaccountlistfilters", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefAccountListFiltersRep RefAccountListFilters();

        /// <summary>
        /// Creates a Banks' Account.
        /// </summary>
        [SwaggerWcfPath("refaccountcreate", "Let you create a account.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refaccountcreate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefAccountCreateRep RefAccountCreate(REF.RefAccountCreateReq p_oReq);

        /// <summary>
        /// Updates a Banks' Account.
        /// </summary>
        [SwaggerWcfPath("refaccountupdate", "Let you update a account.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refaccountupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefAccountUpdateRep RefAccountUpdate(REF.RefAccountUpdateReq p_oReq);

        /// <summary>
        /// Deletes a Banks' Account.
        /// </summary>
        [SwaggerWcfPath("refaccountdelete", "Let you delete a account.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract()]
        [WebInvoke(UriTemplate = "refaccountdelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        [CorsEnabledService.CorsEnabled]
        REF.RefAccountDeleteRep RefAccountDelete(REF.RefAccountDeleteReq p_oReq);
        
        #endregion
    }
}
