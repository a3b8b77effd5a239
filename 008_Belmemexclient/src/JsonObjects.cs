/*
 * Defines the JSON bodies exchanged with a remote service. Each class is a plain property bag. Its
 * JsonProperty attributes fix the wire key for every property, and NullValueHandling.Ignore drops
 * any property left null when the object is serialized, so a caller sets only the fields one
 * request needs. Public request classes implement matching interfaces and use typed fields such as
 * ApifmtProductID, ServiceName or ProductRightsLevel. Several non-public classes carry a
 * string-typed or differently keyed copy of the same data, for example "file" instead of
 * "filepath". None of the classes holds shared state, needs a call order, or contains any
 * conversion or checks of its own.
 */
using Newtonsoft.Json;

namespace Belmemex.client
{
	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class ApifmtPostWorkReq
	{
		/// <summary>
		/// Every field of this request is a string, so numbers, flags and paths all travel as JSON
		/// strings. A property left null is omitted entirely: an instance with only product,
		/// project and work set serializes to exactly those three keys. The wire key comes from
		/// PropertyName, not from the C# name, so a C# property can be renamed without changing the
		/// JSON, while editing PropertyName changes what the receiver sees.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "product", NullValueHandling = NullValueHandling.Ignore)]
		public string product { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "project", NullValueHandling = NullValueHandling.Ignore)]
		public string project { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "work", NullValueHandling = NullValueHandling.Ignore)]
		public string work { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "file", NullValueHandling = NullValueHandling.Ignore)]
		public string file { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "errfile", NullValueHandling = NullValueHandling.Ignore)]
		public string errfile { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptversion", NullValueHandling = NullValueHandling.Ignore)]
		public string rptversion { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptreference", NullValueHandling = NullValueHandling.Ignore)]
		public string rptreference { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "cliversion", NullValueHandling = NullValueHandling.Ignore)]
		public string cliversion { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "visuprepa", NullValueHandling = NullValueHandling.Ignore)]
		public string visuprepa { get; set; }
		/// <summary>
		/// The filec00, filec01, fileb00, filetot, fileb01 and fileh00 keys are independent
		/// strings. Nothing in this class relates them or checks them, so any subset may be sent.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "filec00", NullValueHandling = NullValueHandling.Ignore)]
		public string filec00 { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "filec01", NullValueHandling = NullValueHandling.Ignore)]
		public string filec01 { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "fileb00", NullValueHandling = NullValueHandling.Ignore)]
		public string fileb00 { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "filetot", NullValueHandling = NullValueHandling.Ignore)]
		public string filetot { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "fileb01", NullValueHandling = NullValueHandling.Ignore)]
		public string fileb01 { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "fileh00", NullValueHandling = NullValueHandling.Ignore)]
		public string fileh00 { get; set; }
		/// <summary>
		/// args is a single string rather than a list, so several arguments have to be packed into
		/// this one value before serialization.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "args", NullValueHandling = NullValueHandling.Ignore)]
		public string args { get; set; }
		/// <summary>
		/// The keys from here on use underscores and mixed naming, and they are sent exactly as
		/// written in PropertyName. Any that are null are left out of the body rather than sent as
		/// null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "bankimport_queue", NullValueHandling = NullValueHandling.Ignore)]
		public string bankimport_queue { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "bankimport_bank", NullValueHandling = NullValueHandling.Ignore)]
		public string bankimport_bank { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ebics_partner", NullValueHandling = NullValueHandling.Ignore)]
		public string ebics_partner { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rulebook_bic", NullValueHandling = NullValueHandling.Ignore)]
		public string rulebook_bic { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptfile", NullValueHandling = NullValueHandling.Ignore)]
		public string rptfile { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptparam", NullValueHandling = NullValueHandling.Ignore)]
		public string rptparam { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptsqlreq", NullValueHandling = NullValueHandling.Ignore)]
		public string rptsqlreq { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptlang", NullValueHandling = NullValueHandling.Ignore)]
		public string rptlang { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "sbeservice", NullValueHandling = NullValueHandling.Ignore)]
		public string sbeservice { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "finality", NullValueHandling = NullValueHandling.Ignore)]
		public string finality { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "transactioncode", NullValueHandling = NullValueHandling.Ignore)]
		public string transactioncode { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rank", NullValueHandling = NullValueHandling.Ignore)]
		public string rank { get; set; }
		/// <summary>
		/// The four updatefile_ keys are separate optional strings. Setting one does not require or
		/// fill the others.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "updatefile_interlocutor", NullValueHandling = NullValueHandling.Ignore)]
		public string updatefile_interlocutor { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "updatefile_protocolo", NullValueHandling = NullValueHandling.Ignore)]
		public string updatefile_protocolo { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "updatefile_servicio", NullValueHandling = NullValueHandling.Ignore)]
		public string updatefile_servicio { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "updatefile_cliente", NullValueHandling = NullValueHandling.Ignore)]
		public string updatefile_cliente { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class ApifmtFollowWorkReq
	{
		/// <summary>
		/// Holds only the idreq key. If idreq is left null, the serialized body is the empty object
		/// {}.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "idreq", NullValueHandling = NullValueHandling.Ignore)]
		public string idreq { get; set; }
	}

	/// <summary>
	/// Public request shape implementing ILicenseDetailsReq. Here product is a plain string, unlike
	/// the typed product fields of WorkExecReq or LisenceMigrateReq. It serializes as
	/// {"product":"..."}, or as {} when product is null.
	/// </summary>
	public class LicenseDetailsReq : ILicenseDetailsReq
	{
		[Newtonsoft.Json.JsonProperty(PropertyName = "product", NullValueHandling = NullValueHandling.Ignore)]
		public string product { get; set; }
	}

	/// <summary>
	/// The two bool flags cannot be null, so NullValueHandling.Ignore never omits them. An instance
	/// with only username set serializes as
	/// {"username":"x","bGetRules":false,"bGetProfilsAndSites":false}. When a body is read into
	/// this class, a missing flag stays false.
	/// </summary>
	public class DataUserInfosReq : IDataUserInfosReq
	{
		[Newtonsoft.Json.JsonProperty(PropertyName = "username", NullValueHandling = NullValueHandling.Ignore)]
		public string username { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "bGetRules", NullValueHandling = NullValueHandling.Ignore)]
		public bool bGetRules { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "bGetProfilsAndSites", NullValueHandling = NullValueHandling.Ignore)]
		public bool bGetProfilsAndSites { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class RefreshTokenReq
	{
		/// <summary>
		/// Carries signedtoken, hashalgo and serialnumber as three separate strings. Each one is
		/// dropped from the body when null, so the receiver may get any subset of them.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "signedtoken", NullValueHandling = NullValueHandling.Ignore)]
		public string signedtoken { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "hashalgo", NullValueHandling = NullValueHandling.Ignore)]
		public string hashalgo { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "serialnumber", NullValueHandling = NullValueHandling.Ignore)]
		public string serialnumber { get; set; }
	}

	/// <summary>
	/// <para>This class is filled into <see cref="fcsClientDotNet.CheckUser(ICheckUserReq, ConnectionSettings)"/></para>
	/// </summary>
	public class CheckUserReq : ICheckUserReq
	{
		/// <summary>
		/// Holds the user and password as plain string properties. Newtonsoft writes a non-null
		/// string into the JSON text unchanged. ctrlpwd is a bool, so it is always present in the
		/// output, as false unless set.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "user", NullValueHandling = NullValueHandling.Ignore)]
		public string user { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "password", NullValueHandling = NullValueHandling.Ignore)]
		public string password { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlpwd", NullValueHandling = NullValueHandling.Ignore)]
		public bool ctrlpwd { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class CheckUserReqInt
	{
		/// <summary>
		/// Has the same keys as CheckUserReq plus pwdcryptype. The public CheckUserReq has no such
		/// property, so this key can only be set through this class.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "user", NullValueHandling = NullValueHandling.Ignore)]
		public string user { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "password", NullValueHandling = NullValueHandling.Ignore)]
		public string password { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "pwdcryptype", NullValueHandling = NullValueHandling.Ignore)]
		public string pwdcryptype { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlpwd", NullValueHandling = NullValueHandling.Ignore)]
		public bool ctrlpwd { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="fcsClientDotNet.DoLoginService(IDoLoginServiceReq, System.Net.ServicePointManager,  System.Net.Security.RemoteCertificateValidationCallback, ConnectionSettings)"/> </para>
	/// </summary>
	public class DoLoginServiceReq : IDoLoginServiceReq
	{
		/// <summary>
		/// servicename is typed ServiceName here, but DoLoginServiceReqInt declares it as a string
		/// under the same key. How a ServiceName value appears in the JSON therefore depends on
		/// that type and any converter attached to it, not on this attribute.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "servicename", NullValueHandling = NullValueHandling.Ignore)]
		public ServiceName servicename { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "workgroup", NullValueHandling = NullValueHandling.Ignore)]
		public string workgroup { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class DoLoginServiceReqInt
	{
		/// <summary>
		/// Extends the public login fields with signedservicename, hashalgo and serialnumber. The
		/// last two use the same key names as in RefreshTokenReq. Every field is a string and is
		/// omitted when null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "servicename", NullValueHandling = NullValueHandling.Ignore)]
		public string servicename { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "workgroup", NullValueHandling = NullValueHandling.Ignore)]
		public string workgroup { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "signedservicename", NullValueHandling = NullValueHandling.Ignore)]
		public string signedservicename { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "hashalgo", NullValueHandling = NullValueHandling.Ignore)]
		public string hashalgo { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "serialnumber", NullValueHandling = NullValueHandling.Ignore)]
		public string serialnumber { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="fcsClientDotNet.DoLoginServiceExt(IDoLoginServiceExtReq, System.Net.ServicePointManager,  System.Net.Security.RemoteCertificateValidationCallback, ConnectionSettings)"/> </para>
	/// </summary>
	public class DoLoginServiceExtReq : IDoLoginServiceExtReq
	{
		/// <summary>
		/// Has the same two fields as DoLoginServiceReq plus apikey. It does not derive from
		/// DoLoginServiceReq, so a key changed in one class is not carried over to the other.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "servicename", NullValueHandling = NullValueHandling.Ignore)]
		public ServiceName servicename { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "workgroup", NullValueHandling = NullValueHandling.Ignore)]
		public string workgroup { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "apikey", NullValueHandling = NullValueHandling.Ignore)]
		public string apikey { get; set; }
	}

	/// <summary>
	/// <para>This class is filled into <see cref="fcsClientDotNet.RemoteWorkExecution(IWorkExecReq, ConnectionSettings)"/></para>
	/// </summary>
	public class WorkExecReq : IWorkExecReq
	{
		/// <summary>
		/// parameters is one string, not a collection. concatdata is a non-nullable bool, so it is
		/// always serialized, as false unless set.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "product", NullValueHandling = NullValueHandling.Ignore)]
		public ApifmtProductID product { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "project", NullValueHandling = NullValueHandling.Ignore)]
		public string project { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "work", NullValueHandling = NullValueHandling.Ignore)]
		public string work { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "parameters", NullValueHandling = NullValueHandling.Ignore)]
		public string parameters { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "concatdata", NullValueHandling = NullValueHandling.Ignore)]
		public bool concatdata { get; set; }
	}

	/// <summary>
	/// <para>This class is filled into <see cref="fcsClientDotNet.RemoteWorkExecution(IGenericWorkExecReq, ConnectionSettings)"/></para>
	/// </summary>
	public class GenericWorkExecReq : IGenericWorkExecReq
	{
		/// <summary>
		/// Uses the same product, project and work keys as WorkExecReq, but replaces parameters
		/// with infile, outfile and cmdargs. concatdata is again always written, because a bool is
		/// never null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "product", NullValueHandling = NullValueHandling.Ignore)]
		public ApifmtProductID product { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "project", NullValueHandling = NullValueHandling.Ignore)]
		public string project { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "work", NullValueHandling = NullValueHandling.Ignore)]
		public string work { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "infile", NullValueHandling = NullValueHandling.Ignore)]
		public string infile { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "outfile", NullValueHandling = NullValueHandling.Ignore)]
		public string outfile { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "cmdargs", NullValueHandling = NullValueHandling.Ignore)]
		public string cmdargs { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "concatdata", NullValueHandling = NullValueHandling.Ignore)]
		public bool concatdata { get; set; }
	}

	/// <summary>
	/// <para>This class is returned from <see cref="fcsClientDotNet.RemoteWorkExecution(IWorkExecReq, ConnectionSettings)"/></para>
	/// </summary>
	public class WorkExecRep : IWorkExecRep
	{
		/// <summary>
		/// Response shape. Under Newtonsoft's default settings, a reply without a "trace" key
		/// leaves trace null, and keys in the reply that match no property here are skipped without
		/// an error.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "trace", NullValueHandling = NullValueHandling.Ignore)]
		public string trace { get; set; }
	}

	/// <summary>
	/// <para>This class is returned from <see cref="fcsClientDotNet.RemoteWorkExecution(IGenericWorkExecReq, ConnectionSettings)"/></para>
	/// </summary>
	public class GenericWorkExecRep : IGenericWorkExecRep
	{
		/// <summary>
		/// Has the same single trace field as WorkExecRep, but it is a separate type, so the two
		/// responses can gain different fields independently.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "trace", NullValueHandling = NullValueHandling.Ignore)]
		public string trace { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class ApifmtWorkDataReq
	{
		/// <summary>
		/// Sends the same product, project and work trio that opens ApifmtPostWorkReq, all as
		/// strings, with none of the file or report keys.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "product", NullValueHandling = NullValueHandling.Ignore)]
		public string product { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "project", NullValueHandling = NullValueHandling.Ignore)]
		public string project { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "work", NullValueHandling = NullValueHandling.Ignore)]
		public string work { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	public class ConfigFileReq : IConfigFileReq
	{
		/// <summary>
		/// Every setting is a string, including timeout-like values and autogeneratecertificate.
		/// The filler has to format such values as text, and the class enforces no unit, range or
		/// allowed value.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "securitylevel", NullValueHandling = NullValueHandling.Ignore)]
		public string securitylevel { get; set; }
		/// <summary>
		/// The http_ and https_ keys form one pair for each of the three host settings. Each key is
		/// independent, and any one left null is omitted, so a body may carry only the https
		/// variants, for example.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "http_servicehost_SCASServer", NullValueHandling = NullValueHandling.Ignore)]
		public string http_servicehost_SCASServer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "https_servicehost_SCASServer", NullValueHandling = NullValueHandling.Ignore)]
		public string https_servicehost_SCASServer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "http_servicehost_SCDTSServer", NullValueHandling = NullValueHandling.Ignore)]
		public string http_servicehost_SCDTSServer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "https_servicehost_SCDTSServer", NullValueHandling = NullValueHandling.Ignore)]
		public string https_servicehost_SCDTSServer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "http_servicehost_SCPSServer", NullValueHandling = NullValueHandling.Ignore)]
		public string http_servicehost_SCPSServer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "https_servicehost_SCPSServer", NullValueHandling = NullValueHandling.Ignore)]
		public string https_servicehost_SCPSServer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "autogeneratecertificate", NullValueHandling = NullValueHandling.Ignore)]
		public string autogeneratecertificate { get; set; }
		/// <summary>
		/// serialnumber uses the same key name as in RefreshTokenReq and DoLoginServiceReqInt.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "serialnumber", NullValueHandling = NullValueHandling.Ignore)]
		public string serialnumber { get; set; }
		/// <summary>
		/// apifmtresponsetimeout and apifmtbasetimetry are text. A value such as "30" travels as a
		/// JSON string, not a number.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "apifmtresponsetimeout", NullValueHandling = NullValueHandling.Ignore)]
		public string apifmtresponsetimeout { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "apifmtbasetimetry", NullValueHandling = NullValueHandling.Ignore)]
		public string apifmtbasetimetry { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "apifmtpdfviewer", NullValueHandling = NullValueHandling.Ignore)]
		public string apifmtpdfviewer { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "apifmtprinter", NullValueHandling = NullValueHandling.Ignore)]
		public string apifmtprinter { get; set; }
	}

	/// <summary>
	/// <para>This class is filled into <see cref="fcsClientDotNet.LicenseMigrate(ILisenceMigrateReq, ConnectionSettings)"/></para>
	/// </summary>
	public class LisenceMigrateReq : ILisenceMigrateReq
	{
		/// <summary>
		/// product is typed LicenseProductID. This is a third product type, alongside the
		/// ApifmtProductID and SchemaProductID used by other requests here, so product values are
		/// not interchangeable between these classes.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "product", NullValueHandling = NullValueHandling.Ignore)]
		public LicenseProductID product { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "customername", NullValueHandling = NullValueHandling.Ignore)]
		public string customername { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "shortserialnumber", NullValueHandling = NullValueHandling.Ignore)]
		public string shortserialnumber { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="fcsClientDotNet.ImportStmtFromStruct(IImportStmtReq, ConnectionSettings)"/></para>
	/// </summary>
	public class ImportStmtReq : IImportStmtReq
	{
		/// <summary>
		/// This public form uses the key "filepath" and adds rptfilepath. PostImpStmtReq uses
		/// "file" instead and has no report path. Copying one into the other means mapping filepath
		/// to file and leaving rptfilepath behind.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "filepath", NullValueHandling = NullValueHandling.Ignore)]
		public string filepath { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "origin", NullValueHandling = NullValueHandling.Ignore)]
		public string origin { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "mode", NullValueHandling = NullValueHandling.Ignore)]
		public string mode { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "format", NullValueHandling = NullValueHandling.Ignore)]
		public string format { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore)]
		public string type { get; set; }
		/// <summary>
		/// The ctrl fields are strings, not bools, so NullValueHandling.Ignore can drop them.
		/// Unlike the bool flags in other classes, an unset control is absent from the body rather
		/// than sent as false.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlconti", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlconti { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlinte", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlinte { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlantilaundering", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlantilaundering { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlmandate", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlmandate { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptfilepath", NullValueHandling = NullValueHandling.Ignore)]
		public string rptfilepath { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class PostImpStmtReq
	{
		/// <summary>
		/// Carries the same origin, mode, format, type and ctrl keys as ImportStmtReq, with the
		/// path under "file". These keys must stay spelled alike in both classes for the two bodies
		/// to match.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "file", NullValueHandling = NullValueHandling.Ignore)]
		public string file { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "origin", NullValueHandling = NullValueHandling.Ignore)]
		public string origin { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "mode", NullValueHandling = NullValueHandling.Ignore)]
		public string mode { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "format", NullValueHandling = NullValueHandling.Ignore)]
		public string format { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore)]
		public string type { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlconti", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlconti { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlinte", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlinte { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlantilaundering", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlantilaundering { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "ctrlmandate", NullValueHandling = NullValueHandling.Ignore)]
		public string ctrlmandate { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class FollowImpStmtReq
	{
		/// <summary>
		/// Pairs idjob with origin. This is the same key set that PayFollowBatchReq uses, declared
		/// here as a separate type.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "idjob", NullValueHandling = NullValueHandling.Ignore)]
		public string idjob { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "origin", NullValueHandling = NullValueHandling.Ignore)]
		public string origin { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="ProductRightsApi.UmFeaturesProductKeyPub(UmFeaturesProductKeyReq)"/> </para>
	/// </summary>
	public class UmFeaturesProductKeyReqPub : IUmFeaturesProductKeyReqPub
	{
		/// <summary>
		/// productkey is typed SchemaProductID. The non-public UmFeaturesProductKeyReq uses the
		/// same key but holds it as a string.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "productkey", NullValueHandling = NullValueHandling.Ignore)]
		public SchemaProductID productkey { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class UmFeaturesProductKeyReq
	{
		/// <summary>
		/// String form of the productkey key. A null value yields the empty object {}.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "productkey", NullValueHandling = NullValueHandling.Ignore)]
		public string productkey { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="ProductRightsApi.ProductRights(ProductRightsReq)"/> </para>
	/// </summary>
	public class ProductRightsReq : IProductRightsReq
	{
		/// <summary>
		/// Holds level, code and productrightsid. Of these, only productrightsid appears in
		/// ProductRightsReqInt and ProductRightsByUserReqInt, where it is a string. Neither of
		/// those classes has a level or code field.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "level", NullValueHandling = NullValueHandling.Ignore)]
		public ProductRightsLevel level { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "code", NullValueHandling = NullValueHandling.Ignore)]
		public string code { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "productrightsid", NullValueHandling = NullValueHandling.Ignore)]
		public ProductRights productrightsid { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class ProductRightsReqInt
	{
		/// <summary>
		/// Holds only productrightsid, as a string.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "productrightsid", NullValueHandling = NullValueHandling.Ignore)]
		public string productrightsid { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class ProductRightsByUserReqInt
	{
		/// <summary>
		/// Pairs user with productrightsid. Either one is dropped from the body when null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "user", NullValueHandling = NullValueHandling.Ignore)]
		public string user { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "productrightsid", NullValueHandling = NullValueHandling.Ignore)]
		public string productrightsid { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="fcsClientDotNet.GroupImportBatch(IGroupImportBatchReq, ConnectionSettings)"/></para>
	/// </summary>
	public class GroupImportBatchReq : IGroupImportBatchReq
	{
		/// <summary>
		/// Holds impfile and rptfile. GroupImportBatchReqInt keeps a single "file" key and has no
		/// report field.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "impfile", NullValueHandling = NullValueHandling.Ignore)]
		public string impfile { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "rptfile", NullValueHandling = NullValueHandling.Ignore)]
		public string rptfile { get; set; }
	}

	/// <summary>
	/// <para>This class is used internally</para>
	/// </summary>
	class GroupImportBatchReqInt
	{
		/// <summary>
		/// Holds only the "file" key. A null value yields {}.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "file", NullValueHandling = NullValueHandling.Ignore)]
		public string file { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="fcsClientDotNet.PayPostTrn(IPayPostTrnReq, ConnectionSettings)"/></para>
	/// </summary>
	public class PayPostTrnReq : IPayPostTrnReq
	{
		/// <summary>
		/// nbroftrn is a string, so a count travels as text, for example "25" rather than 25, and
		/// no numeric range is checked here.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "filepath", NullValueHandling = NullValueHandling.Ignore)]
		public string filepath { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "origin", NullValueHandling = NullValueHandling.Ignore)]
		public string origin { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "nbroftrn", NullValueHandling = NullValueHandling.Ignore)]
		public string nbroftrn { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "mode", NullValueHandling = NullValueHandling.Ignore)]
		public string mode { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "enrichment", NullValueHandling = NullValueHandling.Ignore)]
		public string enrichment { get; set; }
	}

	/// <summary>
	/// Has the same keys as PayPostTrnReq except that the path is under "file" instead of
	/// "filepath". nbroftrn, mode and enrichment are likewise strings that are omitted when null.
	/// </summary>
	class PayPostTrnReqInt
	{
		[Newtonsoft.Json.JsonProperty(PropertyName = "file", NullValueHandling = NullValueHandling.Ignore)]
		public string file { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "origin", NullValueHandling = NullValueHandling.Ignore)]
		public string origin { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "nbroftrn", NullValueHandling = NullValueHandling.Ignore)]
		public string nbroftrn { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "mode", NullValueHandling = NullValueHandling.Ignore)]
		public string mode { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "enrichment", NullValueHandling = NullValueHandling.Ignore)]
		public string enrichment { get; set; }
	}

	/// <summary>
	/// <para>This class is used to fill up <see cref="fcsClientDotNet.PayFollowBatch(IPayFollowBatchReq, ConnectionSettings)"/></para>
	/// </summary>
	public class PayFollowBatchReq : IPayFollowBatchReq
	{
		/// <summary>
		/// Has the same idjob and origin keys as FollowImpStmtReq. Both are strings that are
		/// omitted when null, so an empty instance serializes to {}.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "idjob", NullValueHandling = NullValueHandling.Ignore)]
		public string idjob { get; set; }
		[Newtonsoft.Json.JsonProperty(PropertyName = "origin", NullValueHandling = NullValueHandling.Ignore)]
		public string origin { get; set; }
	}
}
