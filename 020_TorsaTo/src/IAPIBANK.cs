using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;
using DTSPAYMENT;


namespace TorsaTo
{
	/// <summary>
	/// The interface is internal, so only this assembly can implement it. WCF reads the attributes
	/// on each member when the host starts to build the endpoint's operations, and a member without
	/// OperationContract would not be exposed.
	/// </summary>
	[ServiceContract()]
	internal interface IAPIBANK
	{
		/// <summary>
		/// In each header attribute, the first argument is the header name and true marks the
		/// header as required in the Swagger description; ExampleHeader is only sample text shown
		/// there. With BodyStyle Bare, the JSON body is deserialized straight into the single
		/// request object, with no wrapper named after the parameter. A Bare operation may
		/// therefore take at most one body parameter, and adding a second would make host start
		/// fail.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "apibkcopyrightsget")]
		[SwaggerWcfPath("Api Bank Copyrights Get", "Let you get copyrights option.")]
		APIBANK.ApiBkCopyrightsGetRep ApiBkCopyrightsGet(APIBANK.ApiBkCopyrightsGetReq p_oReq);
		#region AfterBank
		/// <summary>
		/// The route afterbank/manageinfosrvc is resolved against the service base address. The
		/// UriTemplate strings are what clients post to, so renaming one moves the endpoint even if
		/// the method name stays the same.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/manageinfosrvc")]
		[SwaggerWcfPath("AfterBank Manage Information Service", "Let you manage information about one service.")]
		APIBANK.AfterBankManageSrvcInfotRep AfterBankManageSrvcInfo(APIBANK.AfterBankManageSrvcInfoReq p_oDataReq);
		/// <summary>
		/// Listing and deleting services each take their own request type, so the fields of one
		/// route can change without touching the other.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/srvclist")]
		[SwaggerWcfPath("AfterBank Srvc List", "Let you get afterbanks service list.")]
		APIBANK.AfterBankSrvcListRep AfterBankSrvcList(APIBANK.AfterBankSrvcListReq p_oDataReq);
		/// <summary>
		/// Deletion is exposed as POST with a JSON body rather than the HTTP DELETE verb, so
		/// clients must post to afterbank/srvcdelete.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/srvcdelete")]
		[SwaggerWcfPath("AfterBank Srvc Delete", "Let you delete afterbanks service.")]
		APIBANK.AfterBankSrvcDeleteRep AfterBankSrvcDelete(APIBANK.AfterBankSrvcDeleteReq p_oDataReq);
		/// <summary>
		/// This operation has no parameter, so no request body is bound to an argument, yet the
		/// WebInvoke still admits only POST; a GET to this route is not matched.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/supportedbanks")]
		[SwaggerWcfPath("AfterBank Supported Banks", "Let you get afterbanks supported banks.")]
		APIBANK.AfterBankSupportedBanksRep AfterBankSupportedBanks();
		/// <summary>
		/// The route segment configuretedbanks is matched as literal text against the request path,
		/// so callers must send exactly this spelling.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/configuretedbanks")]
		[SwaggerWcfPath("AfterBank Configureted Banks", "Let you get afterbanks configureted banks.")]
		APIBANK.AfterBankConfiguretedBanksRep AfterBankConfiguretedBanks();
		/// <summary>
		/// Unlike the supported and configured bank lookups, the products list takes a request
		/// object, whose JSON body is bound as the operation's only parameter.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/products")]
		[SwaggerWcfPath("AfterBank Products", "Let you get afterbanks products list.")]
		APIBANK.AfterBankProductsRep AfterBankProducts(APIBANK.AfterBankProductsReq p_oDataReq);

		/// <summary>
		/// Reading the AfterBank configuration takes no input and answers with
		/// AfterBankGetConfigRep. Its counterpart below writes through a separate request type, so
		/// the two shapes are declared independently.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/getconfig")]
		[SwaggerWcfPath("AfterBank Get Config", "Let you get afterbanks configuration.")]
		APIBANK.AfterBankGetConfigRep AfterBankGetConfig();
		/// <summary>
		/// The set operation pairs with afterbank/getconfig. Both share the afterbank/ prefix that
		/// groups this region's routes under one path segment.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afterbank/setconfig")]
		[SwaggerWcfPath("AfterBank Set Config", "Let you set afterbanks configuration.")]
		APIBANK.AfterBankSetConfigRep AfterBankSetConfig(APIBANK.AfterBankSetConfigReq p_oDataReq);
		
		#endregion

		#region SgMarkets

		/// <summary>
		/// The SgMarkets routes sit under their own sgmarkets/ prefix. Their getconfig and
		/// setconfig segments reuse the same names as the AfterBank ones without clashing, because
		/// the prefix differs.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "sgmarkets/getconfig")]
		[SwaggerWcfPath("SG Markets Get Config", "Let you get sgmarkets configuration.")]
		APIBANK.SgMarketsGetConfigRep SgMarketsGetConfig();
		/// <summary>
		/// Like its AfterBank counterpart, writing the SgMarkets configuration takes its single
		/// request object as a bare JSON body and requires the same three headers.
		/// </summary>
		[SwaggerWcfHeader("SageUser", true, Description = "Fcs User", ExampleHeader = "FCSUSER")]
		[SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", ExampleHeader = "FCSWORKGROUP")]
		[SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", ExampleHeader = "FCSTOKEN")]
		[CorsEnabledService.CorsEnabled]
		[OperationContract()]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "sgmarkets/setconfig")]
		[SwaggerWcfPath("SG Markets Set Config", "Let you set afterbanks configuration.")]
		APIBANK.SgMarketsSetConfigRep SgMarketsSetConfig(APIBANK.SgMarketsSetConfigReq p_oDataReq);

		#endregion
	}
}
