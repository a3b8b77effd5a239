/*
 * Holds the Auth service's shared static state (session map, caches, hashtables, flags) together
 * with the request and response types and validation attributes for login, plus helpers for
 * license checks and event logging. The static fields are shared by every Auth instance. License
 * checking starts in m_IsLicOk, which maps each requested function number to a parent group
 * through m_GetParentFunc. When exactly one group results, it reads customer and key from the
 * database via m_GetLicInfo, loads them into the license COM object and reads the group's bit.
 * m_WriteEventLog writes a message to the Windows event log at a chosen severity.
 */
using ADODB;
using DevTrends.WCFDataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.DirectoryServices;
using System.Reflection;
using System.Runtime.Serialization;
using UMAPILib;

namespace Sage.SCASServer
{
	public partial class Auth : IAuth
	{
		/// <summary>
		/// Static, so one map from string key to DateTime is shared by all Auth instances.
		/// </summary>
		public static Dictionary<string, DateTime> UserSession = new Dictionary<string, DateTime>();

		public static string[] ListSrvcUser = { "SRVC_XRTCOM", "SRVC_XRTSIGN", "SRVC_SRA", "SRVC_RAPI", "SRVC_P5CWEB", "SRVC_P5COM", "SRVC_P5CAUT", "SRVC_XSMONITOR", "SRVC_BCPCOMM", "SRVC_COMSIGNAPI", "SRVC_SXA", "SRVC_SXT","SRVC_BFL", "SRVC_XRTCOMADM", "SRVC_XRTSIGNADM", "SRVC_XRTSIGNCLI" };

		public static int SessionDuration = 0;

		/// <summary>
		/// The 10 is only the starting capacity; the Hashtable grows as entries are added.
		/// </summary>
		public static System.Collections.Hashtable HashWebsitehostdefault = new System.Collections.Hashtable(10);

		public static System.Collections.Hashtable UrlSamlToken = new System.Collections.Hashtable(10);

		public static System.Collections.Hashtable HashApiKey = new System.Collections.Hashtable(10);

		private static System.Security.Cryptography.X509Certificates.X509Certificate2 m_CertCryptPwd = null;

		private static Dictionary<string, string> m_CsProductVersion = new Dictionary<string, string>();

		private static string _PERMISSION_ERROR_MSG_ = "Permission error";
		private static int _RIGHT_REFRESHTOKEN_ = 685;

		private static string m_strXrtFederationFile = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\XRT\xrtfederation.xml";

		/// <summary>
		/// Each key holds a tuple of an authorization string and the DateTime it expires.
		/// </summary>
		private static Dictionary<string, (string authorization, DateTime expirydate)> m_GenerateTokenCache = new Dictionary<string, (string authorization, DateTime expirydate)>();

		public class RetourWorkgroups
		{
			public Erreur error;
			public string selectedworkgroup;
			public string[] workgroups;
		}

		public class EnsureElementIsUrlAttribute : ValidationAttribute
		{
			public override bool IsValid(object value)
			{
				return (value == null || value.ToString() == "") ? true : Uri.IsWellFormedUriString(value.ToString(),UriKind.Absolute);
			}
		}

		public class EnsureElementInListAttribute : ValidationAttribute
		{
			private readonly string[] _list;

			public EnsureElementInListAttribute(string[] list)
			{
				this._list = list;
			}

			public override bool IsValid(object value)
			{
				// The value is uppercased and then compared case-sensitively, so list entries must
				// be uppercase; "b64" passes against {"B64","RSA"}. Null passes, so [Required] is
				// what enforces presence.
				return (value == null) ? true : Array.Exists(_list, s => s.Equals(value.ToString().ToUpper()));
			}
		}


		public class Erreur
		{
			public int number;
			public string description = "";
			public int hresult;
		}

		public class RetourLogin
		{
			public string authorization;
			public string twofactorauth;
			public string description;
			public string fcsuser;
			public Erreur error;
			public string idpurl;
		}

		public class DataLogin
		{
			[DataMember]
			[Required]
			[EnsureElementInList(new string[] { "SAMLV2_AUTH", "STRONG_AUTH", "STANDARD_AUTH", "SAGEID_AUTH" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "STANDARD_AUTH", Description = "Supported values : STANDARD_AUTH, STRONG_AUTH, SAMLV2_AUTH", Required = true)]
			public string mode { get; set; }

			[DataMember]
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCS WORKGROUP", Required = true)]
			public string workgroup { get; set; }

			[DataMember]
			[StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCS USER", Required = false)]
			public string user { get; set; }

			/// <summary>
			/// DataAnnotations requires the pattern to match the whole value, so one character
			/// outside the Base64 alphabet fails; null or empty is not checked by this attribute.
			/// </summary>
			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WFJU", Description = "Password for STANDARD_AUTH, Base64 encoded", Required = false)]
			public string password { get; set; }

			[DataMember]
			[StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Description = "Data for SAGEID_AUTH", Required = false)]
			public string sageiddata { get; set; }

			[DataMember]
			[RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BASE64_CERTIFICATE_PLACEHOLDER", Description = "Certificate base64 encoded for STRONG_AUTH", Required = false)]
			public string certificatebase64 { get; set; }

			[DataMember]
			[RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Description = "Challenge base64 encoded for STRONG_AUTH", Required = false)]
			public string challengerawbase64 { get; set; }

			[DataMember]
			[RegularExpression("[a-fA-F0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Description = "Hexa encoded signed challenge for STRONG_AUTH", Required = false)]
			public string challengesignedhex { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false)]
			public string origin { get; set; }

			[DataMember]
			[EnsureElementIsUrl(ErrorMessage = "Value {0} is incorrect.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "http://localhost", Description = "url value.", Required = false)]
			public string usexrtfederation { get; set; }

			/// <summary>
			/// Starts as "B64"; the list check then accepts B64 or RSA in any letter case.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "B64", "RSA" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "B64", Description = "Supported values : B64, RSA", Required = true)]
			public string pwdcryptype { get; set; } = "B64";
		}


		public static string SerialNumber = null;

		public static bool ShowFriendlyMessage = false;

		public static bool Debug = false;

		public static int CacheGenerateTokenDuration = 0;

		public static string SrvcUser = "";

		/// <summary>
		/// Static cache holding per-key lists of FuncRight plus a dataversion counter that starts
		/// at 0.
		/// </summary>
		private static class CacheFuncRights
		{
            public static Dictionary<string, List<FuncRight>> ProductRights = new Dictionary<string, List<FuncRight>>();
			public static int dataversion = 0;
		}

		public partial class RequestPreLoginX509
		{
			[DataMember]
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WORKGROUP", Required = false)]
			public string workgroup { get; set; }

			[DataMember]
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCSUSER", Required = false)]
			public string user { get; set; }
		}

		/// <summary>
		/// Checks the ranges in order and returns the group head of the first match, or 0 if none
		/// match. Example: 6235 gives 6230, 6805 gives 6802, 6862 gives 6820, 6100 gives 0. Some
		/// heads lie outside their own ranges (6802, 6820, 6839, 6870, 6890, 6630, 6340), so
		/// passing one of those numbers itself returns 0.
		/// </summary>
		private int m_GetParentFunc(int p_iFunc)
		{
			if ((p_iFunc == 6219 || p_iFunc == 6221)) return 6219;
			if ((p_iFunc >= 6230 && p_iFunc <= 6237)) return 6230;
			if ((p_iFunc >= 6238 && p_iFunc <= 6248)) return 6238;
			if ((p_iFunc >= 6249 && p_iFunc <= 6258)) return 6249;
			if ((p_iFunc >= 6370 && p_iFunc <= 6377)) return 6370;
			if ((p_iFunc >= 6320 && p_iFunc <= 6328)) return 6320;
			if ((p_iFunc >= 6301 && p_iFunc <= 6309)) return 6301;
			if ((p_iFunc >= 6350 && p_iFunc <= 6355)) return 6350;
			if ((p_iFunc >= 6361 && p_iFunc <= 6363)) return 6361;
			if ((p_iFunc >= 6381 && p_iFunc <= 6389)) return 6381;
			if ((p_iFunc >= 6390 && p_iFunc <= 6392)) return 6390;
			if (p_iFunc == 6701) return 6701;
			if (p_iFunc == 6801) return 6801;
			if ((p_iFunc >= 6803 && p_iFunc <= 6812)) return 6802;
			// Two separate ranges share the same head 6820.
			if ((p_iFunc >= 6821 && p_iFunc <= 6838) || (p_iFunc >= 6860 && p_iFunc <= 6867)) return 6820;
			if ((p_iFunc >= 6840 && p_iFunc <= 6850)) return 6839;
			if ((p_iFunc >= 6871 && p_iFunc <= 6876)) return 6870;
			if ((p_iFunc == 6891 || p_iFunc == 6892)) return 6890;
			if ((p_iFunc >= 6631 && p_iFunc <= 6637)) return 6630;
			if ((p_iFunc >= 6341 && p_iFunc <= 6347)) return 6340;

			return 0;
		}

		/// <summary>
		/// Reads the customer name and license key for product SXSS from UM_LICENCE, using the
		/// connection string of a UMAPIUser bound to m_workgroup. Only the first row is used. When
		/// the query returns no rows, both ref parameters keep the values the caller passed in.
		/// </summary>
		private void m_GetLicInfo(ref string p_strCustName, ref string p_strLicKey)
		{
			UMAPIUser UMUser = null;

			Connection cnn = new Connection();

			try
			{
				UMUser = new UMAPIUser();
				UMUser.Workgroup = m_workgroup;

				string strsql = string.Format("SELECT CLIENT, LICENCE FROM UM_LICENCE WHERE PRODUCT = 'SXSS'");

				Command cmd = new Command();
				Recordset rse = null;

				// Type.Missing fills the optional COM parameters of Execute.
				object tmp = System.Type.Missing;
				cnn.Open(UMUser.ActiveConnection, "", "", -1);

				cmd.ActiveConnection = cnn;
				cmd.CommandText = strsql;

				object tmp2 = System.Type.Missing;
				rse = cmd.Execute(out tmp, ref tmp2, -1);

				if (!rse.EOF)
				{
					// A DBNull column becomes "" and other values are trimmed, so the caller can
					// test for emptiness alone.
					p_strCustName = ((object)rse[@"CLIENT"] == DBNull.Value) ? "" : ((string)rse["CLIENT"]).Trim();
					p_strLicKey = ((object)rse[@"LICENCE"] == DBNull.Value) ? "" : ((string)rse["LICENCE"]).Trim();
				}

				rse.Close();
				rse = null;

				cnn.Close();
				cnn = null;
			}
			catch (Exception ex)
			{
				if (Debug)
				{
					Console.WriteLine("m_GetLicInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				if (cnn != null && cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
				{
					cnn.Close();
				}
				throw (ex);
			}

		}

		/// <summary>
		/// Returns -1 when no decision is made: one entry or fewer, a number of distinct parent
		/// groups other than one, or a group missing from m_dicSXSSLIC. Returns the license bit
		/// from GetBit when a decision is made, and 0 with p_strMessErr set on any exception.
		/// Example: {"6231","6235"} gives parents {6230}, so the bit is checked; {"6231","6240"}
		/// gives {6230,6238}, so -1.
		/// </summary>
		private int m_IsLicOk(string[] p_oFuncList, ref string p_strMessErr)
		{
			int bLicOk = -1;

			try
			{
				// A list with a single entry skips the whole check and returns -1.
				if (p_oFuncList.Length > 1)
				{

					// on récupère les fonctions parents uniques
					List<int> lsFuncPar = new List<int>();

					for (int i = 0; i < p_oFuncList.Length; i++)
					{
						// int.Parse throws on non-numeric input; the catch below turns that into
						// 0.
						int iFuncPar = m_GetParentFunc(int.Parse(p_oFuncList[i]));
						// Numbers without a parent are ignored, so {"6231","9999"} still gives the
						// single parent 6230.
						if (iFuncPar != 0)
						{
							if (!lsFuncPar.Contains(iFuncPar))
							{
								lsFuncPar.Add(iFuncPar);
							}
						}
					}

					// on teste si la fonction est licenciée (si la liste contient un seul élément)
					if (lsFuncPar.Count == 1)
					{

						//Load license
						XRTPROTLib.XrtProtCOM objSecure = new XRTPROTLib.XrtProtCOM();

						string strCustName = "";
						string strLicKey = "";
						m_GetLicInfo(ref strCustName, ref strLicKey);

						// The license is loaded from explicit data only when both values are
						// non-empty; otherwise it falls back to LoadLicense with the product name.
						if ((strCustName != "") && (strLicKey != ""))
						{
							objSecure.LoadLicenseNoReg(strCustName, strLicKey);
						}
						else
						{
							objSecure.LoadLicense("SXSS");
						}

						if (m_dicSXSSLIC.ContainsKey(lsFuncPar[0]))
						{
							// The register and bit numbers from the group's m_dicSXSSLIC entry are
							// narrowed to short for the COM call.
							bLicOk = objSecure.GetBit((short)m_dicSXSSLIC[lsFuncPar[0]].reg_num, (short)m_dicSXSSLIC[lsFuncPar[0]].bit_num);
						}
						else if (Debug)
						{
							Console.WriteLine("m_IsLicOk : No parent function found for [{0}]", lsFuncPar[0]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Debug)
				{
					Console.WriteLine("m_IsLicOk error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				p_strMessErr = ex.Message;
				bLicOk = 0;
			}
			return bLicOk;
		}

		/// <summary>
		/// Type 0 writes Information and 1 writes Warning; 2, the default, and any other value
		/// write Error.
		/// </summary>
		private void m_WriteEventLog(string p_strMess, int p_iType = 2)
		{
			using (EventLog eventLog = new EventLog())
			{
				// The source is set on each call because the EventLog object is created and
				// disposed per message.
				eventLog.Source = "SCAS Server";

				switch (p_iType)
				{
					case (0):
						eventLog.WriteEntry(p_strMess, EventLogEntryType.Information);
						break;
					case (1):
						eventLog.WriteEntry(p_strMess, EventLogEntryType.Warning);
						break;
					case (2):
					default:
						eventLog.WriteEntry(p_strMess, EventLogEntryType.Error);
						break;
				}
			}
		}
    }
}
