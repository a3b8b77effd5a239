/*
 * Declares a second WCF REST contract with only a login and a workgroup-list operation, each
 * exchanging bare JSON objects of AuthNT request and response types. Both relative templates match
 * IAuth's, so the two contracts are told apart by the base address each endpoint is hosted at.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;
using System.ServiceModel;
using SwaggerWcf.Attributes;
using System.Xml.Serialization;
using CorsEnabledService;

namespace Sage.SCASServer
{
    [ServiceContract()]
    public interface IAuthNT
    {
        #region Login
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "login", Method = "POST")]
        [SwaggerWcfPath("Login", "Let you login to the system.")]
        [CorsEnabled]
        AuthNT.LoginResp Login(AuthNT.LoginReq p_oReq);

        #endregion
        #region Workgroups List
        /// <summary>
        /// Unlike IAuth's Workgroups, this one takes a request body. With no Method set, it answers
        /// POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workgroups")]
        [SwaggerWcfPath("Worgroups List", "Let you get worgroups list.")]
        [CorsEnabled]
        AuthNT.WorkgroupsRep Workgroups(AuthNT.WorkgroupsReq p_oReq);
        #endregion
    }
}
