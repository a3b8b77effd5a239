/*
 * Declares a WCF REST service contract for administering profiles, sites, users and configuration
 * parameters; the contract's implementation is not part of this code. Every operation is an HTTP
 * POST whose request and response are bare JSON, so a caller sends the request object itself as
 * the body and receives the reply object unwrapped. Each operation also documents three required
 * headers for Swagger and is marked CorsEnabled. Request and reply shapes are nested types of
 * Rights; several replies are shared across operations. No call order is declared here; each route
 * stands alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using CorsEnabledService;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace PrilaNia
{
    /// <summary>
    /// WCF routes each HTTP request by its UriTemplate string, not by the method name, so renaming
    /// a method leaves the URL unchanged while editing a template breaks existing callers. Because
    /// the body style is Bare, WCF allows at most one body parameter per operation; adding a second
    /// parameter makes the service fail when its description is built. Two operations with the same
    /// template and verb also fail at startup, so every new route needs a unique template. The
    /// first operation, ProfileList, takes no body parameter and returns Rights.RetourProfileList.
    /// </summary>
    [ServiceContract]
    public interface IRights
    {
        // PROFIL
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "profilelist")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Profile List", "Let you get profile list.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourProfileList ProfileList();

        /// <summary>
        /// The route is "deleteprofile", while the method is ProfileDelete; the template words are
        /// in the opposite order throughout the profile section, so callers must use the template.
        /// The DeleteProfileReq body is deserialized directly from the JSON object with no wrapper
        /// property.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "deleteprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Delete Profile", "Let you delete profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.DeleteProfileRep ProfileDelete(Rights.DeleteProfileReq p_oDataReq);

        /// <summary>
        /// Creates a profile from a bare CreateProfileReq body and answers with CreateProfileRep.
        /// Like every other operation here, it accepts only POST, so a GET to "createprofile" is
        /// not matched by this contract.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "createprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Create Profile", "Let you create profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.CreateProfileRep ProfileCreate(Rights.CreateProfileReq p_oDataReq);

        /// <summary>
        /// ProfileSync declares no parameter, so the request body is not bound to any argument.
        /// Whatever the synchronisation works on comes from the implementation or the request
        /// context, not from the contract.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "syncprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Sync Profile", "Let you synchronize profiles.")]
        [OperationContract]
        [CorsEnabled]
        Rights.SyncProfileRep ProfileSync();

        /// <summary>
        /// Another parameterless operation. Its reply type, ProfileWorkgroupListRep, differs from
        /// the RetourProfileList used by ProfileList, so the two profile listings are serialized
        /// with different JSON shapes even though both take no input.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "profileworkgrouplist")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Get Workgroup Profiles", "Let you get workgroup profiles for XRT federation.")]
        [OperationContract]
        [CorsEnabled]
        Rights.ProfileWorkgroupListRep ProfileWorkgroupList();

        /// <summary>
        /// The template is spelled "profildomaingroups", without the e used by the other profile
        /// routes, and the method name uses the same spelling. Clients must send that exact path,
        /// and correcting it on one side alone would break the route.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "profildomaingroups")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Profil Domain Groups", "Let you get all groups from domain.")]
        [OperationContract]
        [CorsEnabled]
        Rights.ProfilDomainGroupsRep ProfilDomainGroups(Rights.ProfilDomainGroupsReq p_oDataReq);

        /// <summary>
        /// ProfileUpdate and ProfileEdit (below) are separate routes with separate request and
        /// reply types. A caller cannot swap one body for the other, because each type is
        /// deserialized by its own data contract.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "updateprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Update Profile", "Let you update profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.UpdateProfileRep ProfileUpdate(Rights.UpdateProfileReq p_oDataReq);

        /// <summary>
        /// Activation and deactivation are split into two routes with their own request types,
        /// rather than one route taking a flag, so each state change is a separate POST.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "activateprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Activate Profile", "Let you activate profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.ActivateProfileRep ProfileActivate(Rights.ActivateProfileReq p_oDataReq);

        /// <summary>
        /// Mirrors ProfileActivate on the "deactivateprofile" route, taking a DeactivateProfileReq
        /// body and returning DeactivateProfileRep.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "deactivateprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Deactivate Profile", "Let you deactivate profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.DeactivateProfileRep ProfileDeactivate(Rights.DeactivateProfileReq p_oDataReq);

        /// <summary>
        /// Edit operation bound to "editprofile". As with every route here, its response format is
        /// JSON, so the EditProfileRep graph must be serializable by WCF's JSON serializer.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "editprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Edit Profile", "Let you edit profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.EditProfileRep ProfileEdit(Rights.EditProfileReq p_oDataReq);

        /// <summary>
        /// Lists rights for a single profile identified by the RightsListProfileReq body.
        /// ProfileUpdateRights, which follows, is its write counterpart with its own request type.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "rightslistprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Rights List For Profile", "Let you list rights for one profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RightsListProfileRep ProfileRightsList(Rights.RightsListProfileReq p_oDataReq);

        /// <summary>
        /// The write side of the rights list, on the "updaterightsprofile" route. Its request and
        /// reply types are separate from ProfileRightsList's, so a list response cannot be posted
        /// back unchanged unless the two types share the same JSON shape.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "updaterightsprofile")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Update Rights For Profile", "Let you update rights for one profile.")]
        [OperationContract]
        [CorsEnabled]
        Rights.UpdateRightsProfileRep ProfileUpdateRights(Rights.UpdateRightsProfileReq p_oDataReq);

        /// <summary>
        /// The parameter is named p_oReq here and in ProfileDataListUpdate, unlike the p_oDataReq
        /// used elsewhere. With a Bare body style the parameter name does not appear in the JSON,
        /// so it has no effect on callers.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "profiledatalist")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Profile Data Access List", "Let you get profile data access list.")]
        [OperationContract]
        [CorsEnabled]
        Rights.ProfileDataListRep ProfileDataList(Rights.ProfileDataListReq p_oReq);

        /// <summary>
        /// Writes the data access list read by ProfileDataList. The route names differ only by the
        /// "update" suffix, so a typo in a client path silently reaches the read operation instead
        /// of failing.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "profiledatalistupdate")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Profile Data Access List Update", "Let you update profile data access list.")]
        [OperationContract]
        [CorsEnabled]
        Rights.ProfileDataListUpdateRep ProfileDataListUpdate(Rights.ProfileDataListUpdateReq p_oReq);


        // SITES
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "sitelist")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("List Site", "Let you get site list.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourSiteList SiteList();

        /// <summary>
        /// Site operations start here. The first one, SiteList, is parameterless and returns
        /// Rights.RetourSiteList. Like the profile section, its routes put the verb first
        /// ("deletesite") while the methods put it last (SiteDelete).
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "deletesite")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Delete Site", "Let you delete site.")]
        [OperationContract]
        [CorsEnabled]
        Rights.DeleteSiteRep SiteDelete(Rights.DeleteSiteReq p_oDataReq);

        /// <summary>
        /// Creates a site from a bare CreateSiteReq JSON object and returns CreateSiteRep.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "createsite")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Create Site", "Let you create site.")]
        [OperationContract]
        [CorsEnabled]
        Rights.CreateSiteRep SiteCreate(Rights.CreateSiteReq p_oDataReq);

        /// <summary>
        /// Site update and site edit (below) are distinct routes with distinct types, following the
        /// same split as the profile operations.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "updatesite")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Update Site", "Let you update site.")]
        [OperationContract]
        [CorsEnabled]
        Rights.UpdateSiteRep SiteUpdate(Rights.UpdateSiteReq p_oDataReq);

        /// <summary>
        /// Activates a site. Its sibling SiteDeactivate uses its own request and reply types rather
        /// than a shared flag-bearing type.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "activatesite")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Activate Site", "Let you activate site.")]
        [OperationContract]
        [CorsEnabled]
        Rights.ActivateSiteRep SiteActivate(Rights.ActivateSiteReq p_oDataReq);

        /// <summary>
        /// Bound to "deactivatesite". The DeactivateSiteReq body is the whole request, with no
        /// envelope.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "deactivatesite")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Deactivate Site", "Let you deactivate site.")]
        [OperationContract]
        [CorsEnabled]
        Rights.DeactivateSiteRep SiteDeactivate(Rights.DeactivateSiteReq p_oDataReq);

        /// <summary>
        /// Last site operation, on the "editsite" route, returning EditSiteRep.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "editsite")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Edit Site", "Let you edit site.")]
        [OperationContract]
        [CorsEnabled]
        Rights.EditSiteRep SiteEdit(Rights.EditSiteReq p_oDataReq);


        // USERS
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userlist")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("List User", "Let you list user.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserList UserList(Rights.DataUserList data_in);

        /// <summary>
        /// User operations start with UserList, which takes a DataUserList body and returns
        /// RetourUserList. UserDelete, below, returns that same RetourUserList type, so a delete
        /// response has the same JSON shape as a listing. The user routes put the noun first
        /// ("userdelete"), unlike the profile and site routes.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userdelete")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Delete User", "Let you delete user.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserList UserDelete(Rights.DataUserDelete data_in);

        /// <summary>
        /// Returns information for one user, selected by the DataUserInfos body, as a
        /// RetourUserInfos reply.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userinfos")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Information User", "Let you get information about one user.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserInfos UserInfos(Rights.DataUserInfos data_in);

        /// <summary>
        /// UserCreate and UserUpdate (next) both reply with RetourUserUpdate. Any change to that
        /// type alters the JSON returned by both routes.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "usercreate")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Create User", "Let you create user")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserUpdate UserCreate(Rights.DataUserCreate data_in);

        /// <summary>
        /// Updates a user from DataUserUpdate. Its reply type is shared with UserCreate, as noted
        /// above.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userupdate")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Update User", "Let you update user.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserUpdate UserUpdate(Rights.DataUserUpdate data_in);

        /// <summary>
        /// Deactivation is listed before activation in this section. Each has its own request and
        /// reply type.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userdeactivate")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Deactivate User", "Let you deactivate user.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserDeactivate UserDeactivate(Rights.DataUserDeactivate data_in);

        /// <summary>
        /// Activates a user through a DataUserActivate body and returns RetourUserActivate.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "useractivate")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Activate User", "Let you activate user.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserActivate UserActivate(Rights.DataUserActivate data_in);

        /// <summary>
        /// Per the Swagger description, this applies only to standard users; that restriction, if
        /// any, lives in the implementation, since the contract accepts any DataUserChangePassword
        /// body.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userchangepassword")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Change User Password", "Let you change user password. Only if the user is standard.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserChangePassword UserChangePassword(Rights.DataUserChangePassword data_in);

        /// <summary>
        /// Returns a domain list for the DataUserDomains request. UserDomainUsers and
        /// UserValidateDomainUser, which follow, work on a single domain.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userdomains")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("List Domain", "Let you get domain list.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserDomains UserDomains(Rights.DataUserDomains data_in);

        /// <summary>
        /// Lists the users of one domain named in the DataUserDomainUsers body.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "userdomainusers")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("List User Domain", "Let you get user list about one domain.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourUserDomainUsers UserDomainUsers(Rights.DataUserDomainUsers data_in);

        /// <summary>
        /// Checks whether a user belongs to a domain. The answer comes back as a
        /// RetourValidateDomainUser object, not as a bare boolean.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "uservalidatedomainuser")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Validate Domain User", "Let you know if one user is belong one domain.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourValidateDomainUser UserValidateDomainUser(Rights.DataUserValidateDomainUser data_in);


        // PARAMS
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsinfos")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Configuration Summary", "Let you see the summary of configuration.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsInfos ParamsInfos();

        /// <summary>
        /// Parameter operations start with ParamsInfos, a parameterless summary read that returns
        /// RetourParamsInfos. Every params update route that follows, including this password
        /// policy one, replies with the shared RetourParamsUpdate type, so a change to it affects
        /// all of them at once.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdatepassword")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Password Policy Settings", "Let you setup password policy settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdatePassword(Rights.DataParamsUpdatePassword data_in);

        /// <summary>
        /// Double authentication policy update. Only the request type, DataParamsUpdateDblAuth,
        /// distinguishes it from the other settings writes.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdatedblauth")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Double Authentication Policy Settings", "Let you setup double authentication policy settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateDblAuth(Rights.DataParamsUpdateDblAuth data_in);

        /// <summary>
        /// The Swagger title of this route matches the title of ParamsUpdateSecure (next), so in
        /// the generated documentation the two are told apart by their descriptions and routes.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdateactivation")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Secure Authentication Settings", "Let you setup activation settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateActivation(Rights.DataParamsUpdateActivation data_in);

        /// <summary>
        /// Authentication settings update on the "paramsupdatesecure" route, using a
        /// DataParamsUpdateSecure body.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdatesecure")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Secure Authentication Settings", "Let you setup authentication settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateSecure(Rights.DataParamsUpdateSecure data_in);

        /// <summary>
        /// Element security settings update, taking DataParamsUpdateElmntSec and returning the
        /// shared update reply.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdateelmntsec")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Element Security Settings", "Let you setup element security.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateElmntSec(Rights.DataParamsUpdateElmntSec data_in);

        /// <summary>
        /// A single route covers both directory modes. According to the Swagger description, the
        /// bUseCustomLDAPServer flag in the request chooses between a custom LDAP server and Active
        /// Directory, so a client changes mode by changing that flag, not by calling another route.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdateldap")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("LDAP/Active Directory Settings", "Let you setup LDAP/Active Directory settings (bUseCustomLDAPServer=true => LDAP or bUseCustomLDAPServer=false => Active Directory).")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateLDAP(Rights.DataParamsUpdateLDAP data_in);

        /// <summary>
        /// This route and the next one differ only by the trailing "v2" in the template and by
        /// their request types (DataParamsUpdateSageID versus DataParamsUpdateSageIDV2), so each
        /// version's settings are posted separately.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdatesageid")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Sage ID Settings", "Let you setup Sage ID settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateSageID(Rights.DataParamsUpdateSageID data_in);

        /// <summary>
        /// Version 2 settings update. It keeps the shared RetourParamsUpdate reply, although its
        /// request type is distinct from the version 1 route.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdatesageidv2")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Sage ID V2 Settings (Corresponding to CloudID)", "Let you setup Sage ID V2 settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateSageIDV2(Rights.DataParamsUpdateSageIDV2 data_in);

        /// <summary>
        /// SAML V2 settings update, taking a DataParamsUpdateSAML body.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramsupdatesaml")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("SAML V2 Settings", "Let you setup SAML V2 settings.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsUpdate ParamsUpdateSAML(Rights.DataParamsUpdateSAML data_in);

        /// <summary>
        /// Unlike the other params operations, the parameter here is named filecontent and typed
        /// DataCert. Because the body is Bare, the certificate data arrives as the DataCert JSON
        /// object itself, and the result is a dedicated RetourParamsCheckCert reply rather than the
        /// shared update type.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramscheckcert")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Check Certificate", "Let you check certificate.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsCheckCert ParamsCheckCert(Rights.DataCert filecontent);

        /// <summary>
        /// Tests an LDAP connection from a DataParamsTestLDAP body. It returns its own
        /// RetourParamsTestLDAP reply, separate from the ParamsUpdateLDAP write.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramstestldap")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Test LDAP Connection", "Let you test LDAP connection.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsTestLDAP ParamsTestLDAP(Rights.DataParamsTestLDAP data_in);

        /// <summary>
        /// The final operation checks LDAP objects from a DataParamsCheckObjectsLDAP body. Like
        /// ParamsTestLDAP, it has a dedicated reply type.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "paramscheckobjectsldap")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Check LDAP Object", "Let you check LDAP object.")]
        [OperationContract]
        [CorsEnabled]
        Rights.RetourParamsCheckObjectsLDAP ParamsCheckObjectsLDAP(Rights.DataParamsCheckObjectsLDAP data_in);
    }
}
