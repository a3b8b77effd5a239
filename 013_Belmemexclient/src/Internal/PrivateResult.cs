using System;
using System.Collections.Generic;
using System.Linq;
using Belmemex.client.Public;

namespace Belmemex.client.Internal
{
	/// <summary>
	/// Represents a standard error message.
	/// </summary>
	internal class Erreur
	{
		/// <summary>
		/// Error number.
		/// </summary>
		public int number;
		/// <summary>
		/// Error result (COM).
		/// </summary>
		public int hresult;
		/// <summary>
		/// Error message.
		/// </summary>
		public string description = "";
	}

	/// <summary>
	/// A public RSA key, as produced by a call to the GetPublicKey method.
	/// </summary>
	internal class RsaPublicKey
	{
		/// <summary>
		/// The size of the key modulus in bits.
		/// </summary>
		public int keysize;

		/// <summary>
		/// An integer, base64-encoded, representing the RSA key modulus.
		/// </summary>
		public string modulus;

		/// <summary>
		/// An integer, base64-encoded, representing the RSA exponent.
		/// </summary>
		public string exponent;
	}

	/// <summary>
	/// Specifies the result of a GetPublicKey call.
	/// </summary>
	internal class PublicKeyRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// The public RSA key.
		/// </summary>
		public RsaPublicKey rsapublickey;
	}

	/// <summary>
	/// Specifies the result of a Login or a DoLoginService call.
	/// </summary>
	internal class LoginRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// An encrypted authorization string to pass in subsequent SOAP method calls.
		/// </summary>
		public string authorization;

		/// <summary>
		/// The description of the FCS user if the login succeeded.
		/// </summary>
		public string description;
		
		/// <summary>
		/// The two-factor authentication status in one state of these : "?", "OK", "ERROR".
		/// </summary>
		public string twofactorauth;
		
		/// <summary>
		/// The FCS user if the login succeeded.
		/// </summary>
		public string fcsuser;

        /// <summary>
        /// IDP URL for the user for redirection purpose.
        /// </summary>
        public string idpurl;
    }

	/// <summary>
	/// Specifies the result of a CheckTOTPCode call.
	/// </summary>
	internal class VerifCodeRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;
		
		/// <summary>
		/// A boolean true if code is valid
		/// </summary>
		public string valid;
	}

	/// <summary>
	/// Specifies the result of a SetPassword call.
	/// </summary>
	internal class PasswordRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// An encrypted authorization string to pass in subsequent SOAP method calls.
		/// </summary>
		public string authorization;

		/// <summary>
		/// Description of the FCS user, filled as in a login reply once the password change has
		/// gone through.
		/// </summary>
		public string description;
		
		/// <summary>
		/// The two-factor authentication status in one state of these : "?", "OK", "ERROR".
		/// </summary>
		public string twofactorauth;
	}

	/// <summary>
	/// Specifies the result of a SetPasswordByAction call.
	/// </summary>
	internal class PasswordByActionRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;
	}

	/// <summary>
	/// Specifies the result of a GetUsersList call.
	/// </summary>
	internal class UserListRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;
		
		/// <summary>
		/// The list of users.
		/// </summary>
		public User[] users;
		
		/// <summary>
		/// The list of all profiles.
		/// </summary>
		public Profile[] profiles;
		
		/// <summary>
		/// The list of sites.
		/// </summary>
		public Site[] sites;
	}

	/// <summary>
	/// Specifies a FCS user.
	/// </summary>
	internal class User
	{
		/// <summary>
		/// Login name of the user.
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// Display description of the user.
		/// </summary>
		public string description { get; set; }

		/// <summary>
		/// Security level; only meaningful when issecurityleveldefined is true.
		/// </summary>
		public int securitylevel { get; set; }

		/// <summary>
		/// Language code; only meaningful when islanguagedefined is true.
		/// </summary>
		public string lang { get; set; }

		/// <summary>
		/// E-mail address of the user.
		/// </summary>
		public string email { get; set; }

		/// <summary>
		/// Authentication type code as the server sends it, kept as a plain int.
		/// </summary>
		public int authenticationtype { get; set; }

		/// <summary>
		/// True when the user signs in with an X509 certificate.
		/// </summary>
		public bool authenticatex509 { get; set; }

		/// <summary>
		/// Validity end date, kept as the text the server sends.
		/// </summary>
		public string validtilldate { get; set; }

		/// <summary>
		/// False when the account is disabled.
		/// </summary>
		public bool active { get; set; }

		/// <summary>
		/// Login of the user who last changed this record.
		/// </summary>
		public string lastactionuser { get; set; }
		/// <summary>
		/// The boolean value true if user id virtual<br/>
		/// </summary>
		public bool isvirtual { get; set; }
		/// <summary>
		/// The boolean value true if user is security level is defined<br/>
		/// </summary>
		public bool issecurityleveldefined { get; set; }
		/// <summary>
		/// The boolean value true if user is language is defined<br/>
		/// </summary>
		public bool islanguagedefined { get; set; }
		/// <summary>
		/// The boolean value true if user authentication is two factor<br/>
		/// </summary>
		public bool twofactorauthlevel { get; set; }
		/// <summary>
		/// The value<br/>
		/// - "OK" defined and valid<br/>
		/// - "NOK" defined but invalid<br/>
		/// - "?" not defined<br/>
		/// </summary>
		public string tfasecretcodevalid { get; set; }
		/// <summary>
		/// The date when the user is locked it<br/>
		/// </summary>
		public string lockedtilldate { get; set; }
		/// <summary>
		/// The time when the user is locked it<br/>
		/// </summary>
		public string lockedtilltime { get; set; }
		/// <summary>
		/// The list of profiles for this user<br/>
		/// Type: Belmemex.client.Public.Profile[]
		/// </summary>
		public Profile[] profiles { get; set; }
		/// <summary>
		/// The list of sites. Applies only when multi-site is activated.<br/>
		/// Type: Belmemex.client.Public.Site[]
		/// </summary>
		public Site[] sites { get; set; }
	}

	/// <summary>
	/// Specifies the result of a GetProjectData call.
	/// </summary>
	internal class ProjectListRep
	{
		/// <summary>
		/// Error status; read it before the project list, which may be null on error.
		/// </summary>
		public Erreur error { get; set; }
		
		/// <summary>
		/// Projects returned by GetProjectData.
		/// </summary>
		public List<ProjectList> projects { get; set; }
	}

	/// <summary>
	/// Specifies the result of a GetWorkgroupsList call.
	/// </summary>
	internal class WorkgroupListRep
	{
		/// <summary>
		/// Error status; read it before the workgroup values.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// Workgroup currently selected for the session.
		/// </summary>
		public string selectedworkgroup { get; set; }

		/// <summary>
		/// Names of the workgroups that can be chosen.
		/// </summary>
		public string[] workgroups { get; set; }
	}

	/// <summary>
	/// Specifies the result of a GetWorkgroupsListNt call.
	/// </summary>
	internal class WorkgroupListNtRep
	{
		/// <summary>
		/// Error status; read it before the workgroup values.
		/// </summary>
		public Erreur error { get; set; }
	
		/// <summary>
		/// Workgroup currently selected for the session.
		/// </summary>
		public string selectedworkgroup { get; set; }
	
		/// <summary>
		/// Names of the workgroups that can be chosen.
		/// </summary>
		public string[] workgroups { get; set; }
	}
	
	/// <summary>
	/// Specifies the result of a GetWorkData call.
	/// </summary>
	internal class WorkListRep
	{
		/// <summary>
		/// Error status; read it before the work list.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// Works returned by GetWorkData.
		/// </summary>
		public List<WorkList> works { get; set; }
	}

	/// <summary>
	/// Specifies the tables list of the transco
	/// </summary>
	internal class TranscoTableListRep
	{
		/// <summary>
		/// Error status; read it before the table list.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Transco tables returned by the server.
		/// </summary>
		public List<Belmemex.client.Public.Table> tables;
	}

	/// <summary>
	/// Specifies the profile list
	/// </summary>
	internal class ProfileListRep
	{
		/// <summary>
		/// Error status; read it before the profile list.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Profiles returned by the server.
		/// </summary>
		public Profile[] profiles;
	}
	/// <summary>
	/// Specifies the result of a GetFormatList call.
	/// </summary>
	internal class ApifmtFormatListRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// The format list.
		/// </summary>
		public List<ApifmtFormat> formats { get; set; }
	}

	/// <summary>
	/// Specifies the result of a GetFamilyList call.
	/// </summary>
	internal class ApifmtFamilyListRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// The family list resulting from the service call.
		/// </summary>
		public List<ApifmtFamily> families { get; set; }
	}

	/// <summary>
	/// Internal family record read from the service; the public family also has a type, which this
	/// record does not carry.
	/// </summary>
	internal class ApifmtFamily
	{
		/// <summary>
		/// Identifier of the family.
		/// </summary>
		public int id { get; set; }

		/// <summary>
		/// User-friendly name of the family.
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// Description of the family content.
		/// </summary>
		public string desc { get; set; }

	}
	/// <summary>
	/// Specifies the result of a GetProductList call.
	/// </summary>
	internal class ApifmtProductListRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// The product list resulting from the service call.
		/// </summary>
		public List<Belmemex.client.Public.ProductList> products { get; set; }
	}
	/// <summary>
	/// Specifies the result of a GetSecretCode call.
	/// </summary>
	internal class SecretCodeRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Secret Code or null
		/// </summary>
		public string secretcode;

		/// <summary>
		/// Secret QR Code or null
		/// </summary>
		public string secretqrcode;
	}

	/// <summary>
	/// Specifies the result of a GetFunctionRights call.
	/// </summary>
	internal class FunctionRightsRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// List of the menu functions of an APIFMT session
		/// </summary>
		public List<Belmemex.client.Public.FuncRight> functions;
	}

	/// <summary>
	/// Specifies the result of a GetLicenses call.
	/// </summary>
	internal class LicenseListRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// A List of Licensese
		/// </summary>
		public List<Belmemex.client.Public.License> licenses;

		/// <summary>
		/// A List of Product
		/// </summary>
		public List<Belmemex.client.Public.Product> products;
	}

	/// <summary>
	/// Specifies the result of a GetLicenses call.
	/// </summary>
	internal class LicenseDetailsRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// A List of Features
		/// </summary>
		public List<Belmemex.client.Public.Feature> features;
	}

	/// <summary>
	/// Specifies the result of a CreateLicenses call.
	/// </summary>
	internal class LicenseCreateRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Licence end date, kept as the text the server sends.
		/// </summary>
		public string enddate;
	}

	/// <summary>
	/// Specifies the result of a QueryWorkSync call.
	/// </summary>
	internal class ApifmtPostWorkSyncRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Path of the file produced by the synchronous work call.
		/// </summary>
		public string file;

		/// <summary>
		/// Trace text of the synchronous work call.
		/// </summary>
		public string trace;

	}

	/// <summary>
	/// Specifies the result of a Call_postWork method call
	/// </summary>
	internal class ApifmtPostWorkRep
	{

		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// Request id for the posted file; pass it on to follow the work.
		/// </summary>
		public string idreq { get; set; }
	}
	/// <summary>
	/// Specifies the result of a Call_followAPIWork method call
	/// </summary>
	internal class ApifmtFollowWorkRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// Path of the generated file, if any.
		/// </summary>
		public string file { get; set; }

		/// <summary>
		/// Generation status code; the values are listed on IApifmtFollowWorkRep.status.
		/// </summary>
		public int status { get; set; }

		/// <summary>
		/// Message of the generation process.
		/// </summary>
		public string message { get; set; }

		/// <summary>
		/// Trace of the generation process.
		/// </summary>
		public string trace { get; set; }
	}

	/// <summary>
	/// Parameter groups read in one call; each lastactionuser_ field names who last changed the
	/// group with the same suffix.
	/// </summary>
	internal class ParamsInfosRep
	{
		/// <summary>
		/// SAML parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdateSAML saml;
		/// <summary>
		/// SageID parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdateSageID sageid;
		/// <summary>
		/// Security parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdateSecure sec;
		/// <summary>
		/// LDAP parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdateLDAP ldap;
		/// <summary>
		/// Password parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdatePassword pwd;
		/// <summary>
		/// Activation parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdateActivation activation;
		/// <summary>
		/// Element security parameters.
		/// </summary>
		public Belmemex.client.Public.DataParamsUpdateElmntSec elmntsec;
		/// <summary>
		/// Last user who changed the SAML group.
		/// </summary>
		public string lastactionuser_saml;
		/// <summary>
		/// Last user who changed the SageID group.
		/// </summary>
		public string lastactionuser_sageid;
		/// <summary>
		/// Last user who changed the security group.
		/// </summary>
		public string lastactionuser_sec;
		/// <summary>
		/// Last user who changed the LDAP group.
		/// </summary>
		public string lastactionuser_ldap;
		/// <summary>
		/// Last user who changed the password group.
		/// </summary>
		public string lastactionuser_pwd;
		/// <summary>
		/// Last user who changed the activation group.
		/// </summary>
		public string lastactionuser_activation;
		/// <summary>
		/// Last user who changed the element security group.
		/// </summary>
		public string lastactionuser_elmntsec;
		/// <summary>
		/// Error status of the read.
		/// </summary>
		public Erreur error;
	}

	/// <summary>
	/// Specifies the result of a GetConnectionString call.
	/// </summary>
	internal class ConnectionStringRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// The current connection string.
		/// </summary>
		public string sConnectionString;
	}

	/// <summary>
	/// companion class for internal returns
	/// </summary>
	internal class ProjectList
	{
		/// <summary>
		/// Project code.
		/// </summary>
		public string code { get; set; }

		/// <summary>
		/// Project name.
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// Works of the project; a field rather than a property, unlike its neighbours.
		/// </summary>
		public List<Belmemex.client.Public.WorkList> works;

		/// <summary>
		/// Project types.
		/// </summary>
		public List<Belmemex.client.Public.ApifmtProjectType> types { get; set; }

		/// <summary>
		/// Licence number of the project.
		/// </summary>
		public int licence { get; set; }

		/// <summary>
		/// Family the project belongs to.
		/// </summary>
		public ApifmtFamily family { get; set; }

		/// <summary>
		/// Format of the project.
		/// </summary>
		public Belmemex.client.Public.ApifmtFormat format { get; set; }

		/// <summary>
		/// Number of works in the project.
		/// </summary>
		public int nbrwork { get; set; }

		/// <summary>
		/// Product id; compare it with ApifmtProductID.
		/// </summary>
		public int productid { get; set; }

	}

	/// <summary>
	/// companion class for WorkList
	/// </summary>
	public class WorkList
	{
		/// <summary>
		/// Work code.
		/// </summary>
		public string code { get; set; }

		/// <summary>
		/// Work name.
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// Work version, as text.
		/// </summary>
		public string version { get; set; }

		/// <summary>
		/// Work types.
		/// </summary>
		public List<Belmemex.client.Public.ApifmtWorkType> types { get; set; }

		/// <summary>
		/// Tasks of the work.
		/// </summary>
		public List<Belmemex.client.Public.Task> tasks { get; set; }
	}

	/// <summary>
	/// Specifies a FCS user.
	/// </summary>
	 internal class UserInfosRep
	{
		/// <summary>
		/// Error status; read it before user and rules.
		/// </summary>
		public Erreur error;
		/// <summary>
		/// The user that was asked for.
		/// </summary>
		public User user;
		/// <summary>
		/// Rules that apply to that user.
		/// </summary>
		public UserInfosRules rules;
	}

	/// <summary>
	/// Refresh token return
	/// </summary>
	 internal class RefreshTokenRep
	{
		/// <summary>
		/// Error status; the token is only usable when there is no error.
		/// </summary>
		public Erreur error;
		/// <summary>
		/// New token, still encrypted.
		/// </summary>
		public string cryptednewtoken;
	}
	 
	/// <summary>
	/// checkuser return
	/// </summary>
	 internal class CheckUserRep
	{
		/// <summary>
		/// Error status alone tells whether the user check passed.
		/// </summary>
		public Erreur error;
	}

	/// <summary>
	/// DoLoginService return
	/// </summary>
	 internal class DoLoginServiceRep
	{
		/// <summary>
		/// Error status; the token is only usable when there is no error.
		/// </summary>
		public Erreur error;
		/// <summary>
		/// New token, still encrypted.
		/// </summary>
		public string cryptednewtoken;
	}

	/// <summary>
	/// A message received wiht the method GetWorkData from service Call_APIFMT
	/// </summary>
	 internal class ApifmtWorkDataRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// definition of the work
		/// </summary>
		public WorkList work;
	}

	/// <summary>
	/// Data version reply from UM.
	/// </summary>
	internal class UmDataVersionRep
	{

		/// <summary>
		/// Error status; read it before the data version.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Data version number.
		/// </summary>
		public int dataversion;
	}
	
	/// <summary>
	/// Reply to a statement import, which runs as a background job.
	/// </summary>
	internal class ImportStmtRep
	{

		/// <summary>
		/// Error status; no job id is usable on error.
		/// </summary>
		public Erreur error;
		
		/// <summary>
		/// Job id to follow the import.
		/// </summary>
		public string idjob;
	}

	/// <summary>
	/// Progress of a statement import job.
	/// </summary>
	internal class BsFollowImportRep
	{

        /// <summary>
        /// Job being followed.
        /// </summary>
        public string idjob;
		/// <summary>
		/// Error status of the follow call.
		/// </summary>
		public Erreur error;
        /// <summary>
        /// File produced by the job.
        /// </summary>
        public string file;

        /// <summary>
        /// Job message.
        /// </summary>
        public string message;
	}
	
	/// <summary>
	/// Features product key reply.
	/// </summary>
	internal class UmFeaturesProductKeyRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;
		/// <summary>
		/// Features product key, as text.
		/// </summary>
		public string featuresproductkey;
	}
	
	/// <summary>
	/// Function rights for a product.
	/// </summary>
	internal class ProductRightsRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// List of the menu functions of an APIFMT session
		/// </summary>
		public List<Belmemex.client.Public.FuncRight> functions;

	}

    /// <summary>
    /// Reply to a group batch import.
    /// </summary>
    internal class GroupImportBatchRep 
    {
    	/// <summary>
    	/// Error status.
    	/// </summary>
    	public Erreur error;
		
		/// <summary>
		/// Path of the report file.
		/// </summary>
		public string rptfile { get; set; }
	}

    /// <summary>
    /// Progress of a payment batch job.
    /// </summary>
    internal class PayFollowBatchRep
    {
        /// <summary>
        /// Job being followed.
        /// </summary>
        public string idjob;
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error;
        /// <summary>
        /// File produced by the job.
        /// </summary>
        public string file;
        /// <summary>
        /// Job message.
        /// </summary>
        public string message;
    }

    /// <summary>
    /// Internal reply of the same name as the public class; the list here is copied into the public
    /// object, which COM sees as an array.
    /// </summary>
    internal class PayFollowTrnInXrtSolutionsRep
    {
        /// <summary>
        /// Job being followed.
        /// </summary>
        public string idjob;
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error;
        /// <summary>
        /// Transactions sent or received.
        /// </summary>
        public List<Belmemex.client.Public.TransactionRep> transactions;
    }

    /// <summary>
    /// Internal reply to the post-transactions job.
    /// </summary>
    internal class PayPostTrnRep
    {
        /// <summary>
        /// Job id to follow.
        /// </summary>
        public string idjob;
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error;
    }

    /// <summary>
    /// A response message for the PublicOperationGetDataToCtrl operation
    /// </summary>
    internal class OperationGetDataToCtrlRep
    {
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error;

        /// <summary>
        /// 'Temporary' file path.
        /// </summary>
        public string file;
    }

	/// <summary>
	/// Internal reply of the same name as the public class, with an error status added.
	/// </summary>
	internal class  SxaCodetrnIssuingagentbicRep {
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Transaction code the lookup used.
		/// </summary>
		public string codetrn { get; set; }

		/// <summary>
		/// Issuing agent BIC found.
		/// </summary>
		public string issuingagentbic { get; set; }
	}
	
	/// <summary>
	/// Internal repair session reply of the same name as the public class.
	/// </summary>
	internal class FrpSessionConnInfoRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Session code.
		/// </summary>
		public string sessioncode { get; set; }

		/// <summary>
		/// Connection code (pole).
		/// </summary>
		public string connectioncode { get; set; }

		/// <summary>
		/// Paraph file id, sent each time as the public class explains.
		/// </summary>
		public string paraphfileid { get; set; }
	}

	/// <summary>
	/// Translation reply.
	/// </summary>
	internal class CorrespondanceTranslateRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

		/// <summary>
		/// Translated value.
		/// </summary>
		public string outvalue;
	}
	
	/// <summary>
	/// A delete only returns an error status.
	/// </summary>
	internal class CorrespondanceDeleteRep
	{

		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

	}

	/// <summary>
	/// A create only returns an error status.
	/// </summary>
	internal class CorrespondanceCreateRep
	{

		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;

	}
	
	/// <summary>
	/// Token reply; the token is still encrypted here, while the public reply holds a Token object.
	/// </summary>
	internal class GenerateTokenRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error;
		
		/// <summary>
		/// New token, still encrypted.
		/// </summary>
		public string cryptednewtoken;
	}
	
    /// <summary>
    /// Specifies the currency list.
    /// </summary>
    internal class CurrencyListRep
    {
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error { get; set; }

        /// <summary>
        /// List of currencies<br />
        /// </summary>
        public List<Public.Currency> currencies { get; set; }
    }

	/// <summary>
	/// Internal reply for adding a file.
	/// </summary>
	internal class PayManageFileAddFileRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// Id of the added file.
		/// </summary>
		public string fileid { get; set; }
	}
    
	/// <summary>
	/// Internal reply for the AF check.
	/// </summary>
	internal class PayManageFileCheckAfRep
	{
		/// <summary>
		/// Error status, separate from afresult, which reports the check itself.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// OK, NOTOK, NONE or ERROR, as the public class lists.
		/// </summary>
		public string afresult { get; set; }

	}

	/// <summary>
	/// Specifies the result of a GetWorkflowsList call.
	/// </summary>
	internal class WorkflowListRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// The workflows list.
		/// </summary>
		public List<Public.Workflow> workflows { get; set; }
	}
	
	/// <summary>
	/// Specifies the result of a GetFlowsAndBudgetsList call.
	/// </summary>
	internal class PrevisionFlowBudgetRep
	{

		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// A list of Prevision<br />
		/// </summary>
		public List<Public.Prevision> flows { get; set; }

		/// <summary>
		/// 	A list of Prevision<br />
		/// </summary>
		public List<Public.Prevision> budgets { get; set; }
	}

	/// <summary>
	/// Specifies the result of GetCryptedKey call.
	/// </summary>
    internal class CryptKeyGetRep
    {
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error { get; set; }
        /// <summary>
        /// The value of the encryption key.<br />
        /// </summary>
        public string cryptkey { get; set; }
    }

	/// <summary>
	/// Specifies the result of SetCryptedKey call.
	/// </summary>
    internal class CryptKeySetRep
    {
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error { get; set; }
    }

	/// <summary>
	/// Third party import reply; counts are copied to nbofcrea and nbofmod of the public reply.
	/// </summary>
	internal class ThdPartImportRep
	{
		/// <summary>
		/// Error status.
		/// </summary>
		public Erreur error { get; set; }

		/// <summary>
		/// Number of third parties created.
		/// </summary>
		public int iNbOfCrea { get; set; }

		/// <summary>
		/// Number of third parties modified.
		/// </summary>
		public int iNbOfMod { get; set; }

	}

    /// <summary>
    /// Internal reply for adding a follow file.
    /// </summary>
    internal class SignAddFollowFileRep
    {
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error { get; set; }

        /// <summary>
        /// the status request id.<br />
        /// </summary>
        public string rid { get; set; }

        /// <summary>
        /// whether option "rejects" is activated<br />
        /// </summary>
        public bool refusals { get; set; }

        /// <summary>
        /// True when the "rejects" option is active.
        /// </summary>
        public bool rejects { get; set; }

        /// <summary>
        /// status<br />
        /// </summary>
        public string state { get; set; }
    }

    /// <summary>
    /// Internal reply for adding a file to send.
    /// </summary>
    internal class SignAddSendFileRep
    {
        /// <summary>
        /// Error status.
        /// </summary>
        public Erreur error { get; set; }

        /// <summary>
        /// the file id.<br />
        /// </summary>
        public string id { get; set; }
    }
}
