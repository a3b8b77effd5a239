/*
 * Provides SIGN service operations that create a signature user, manage list customizations and
 * relay contract administration calls. SignProdUserCreate checks rights and the password, then
 * loads the SignSrvcUser account as context. It adds the new user to PROD and to each requested
 * profile, then to the matching prefixed profiles of the logged user's workgroup. The
 * list-customization methods check filter or view rights, then forward the request as JSON to
 * "/PDSPROD/" only when the workgroup's SIGNFILE widget profile is "FRPCOM". The SignAdm methods
 * check one contract right and always relay to "/PDSADMIN/" through SendSignRequest. Every
 * operation returns a response whose Erreur carries either a permission error or the HResult and
 * message of any caught exception.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.Globalization;
using System.Web.Hosting;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Cryptography;



using TorsaTo.PDSADMIN;
using System.ComponentModel.DataAnnotations;
using System.Web.Script.Serialization;

namespace TorsaTo
{
	/// <summary>
	/// Implementation of DTS SIGNATURE API
	/// </summary>
	public partial class SIGN : ISIGN
	{
		/// <summary>
		/// Copies the request fields onto the user object before it is added to PROD. Null
		/// description and email become empty strings, and integer codes are cast straight to the
		/// UMAPI enums. The password is wrapped in a CPassword last, because the default-password
		/// branch may replace it first.
		/// </summary>
		private void PutUserInfosCreate(UserCreateReq data_in, ref UMAPIUser user, string sActive)
		{
			// recup les infos de saisie
			user.Code = data_in.user_name;
			user.Description = data_in.user_description == null ? "" : data_in.user_description;
			user.SecurityLevel = (UmapiSecurityLevelEnum)data_in.user_securitylevel;
			user.Lang = data_in.user_lang;
			user.EMail = data_in.user_email == null ? "" : data_in.user_email;
			user.AuthenticationType = (UmapiUserAuthenticationType)data_in.user_authenticationtype;
			// The X509 flag is kept only when the authentication type code is 1; any other type
			// forces it to false, whatever the request says.
			user.AuthenticateX509 = data_in.user_authenticationtype == 1 ? data_in.user_authenticatex509 : false;
			// A null date leaves ValidTillDate as the user object already has it. An empty string
			// sets DateTime.MinValue. Any other value must match year-month-day exactly, or
			// ParseExact throws FormatException, which reaches the caller's catch and becomes the
			// response error.
			if (data_in.user_validtilldate != null)
			{
				user.ValidTillDate = data_in.user_validtilldate == "" ? DateTime.MinValue : DateTime.ParseExact(data_in.user_validtilldate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
			}
			// The caller picks the value: SignProdUserCreate passes "0" when the password policy's
			// ActivateUsers is true and "1" otherwise.
			user.Active = sActive;
			user.LastActionUser = m_strWebUser;
			if (data_in.user_twofactorauthlevel != null)
			{
				user.TwoFactorAuth = data_in.user_twofactorauthlevel;
			}

			// Gestion de la double auth
			if (user.AuthenticationType == UmapiUserAuthenticationType.OAuth2)
			{
				user.TwoFactorAuth = "0";
			}
			else if (data_in.user_twofactorauthlevel != null)
			{
				user.TwoFactorAuth = data_in.user_twofactorauthlevel;
			}

			user.IsDefaultPassword = data_in.user_isdefaultpassword;
			// When the default password is requested, the policy's default password is written
			// back into data_in.user_password. The request object is therefore modified, and the
			// CPassword below is built from that default value.
			if (data_in.user_isdefaultpassword)
			{
				PasswordPolicyWeb oPasswordPolicy = new PasswordPolicyWeb(this.m_oLoggedUser);
				data_in.user_password = oPasswordPolicy.AccountsDefaultPassword;
			}

			user.m_Password = new CPassword(data_in.user_password, true);
		}

		/// <summary>
		/// Creates a user in PROD and adds it to the requested profiles, first in PROD and then in
		/// the workgroup. The steps run in order with no compensation here, so an exception partway
		/// leaves the earlier additions in place and returns the exception's HResult and message.
		/// </summary>
		[SwaggerWcfTag("DTS - SIGN", false)]
		public UserCreateRep SignProdUserCreate(UserCreateReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignProdUserCreate method has been called"); }

			String strTitle = UMAPIException.resourceManager.GetString("UMAPIAddUser", this.m_iAuditLang);

			// Valeur de retour
			UserCreateRep data_out = new UserCreateRep();
			data_out.error = new Erreur();

			try
			{
				// A session whose logged user is the web user itself is refused before any rights
				// check. The plain Exception thrown here is caught below, so the caller sees the
				// generic Exception HResult with the message "Federation error".
				if (m_oLoggedUser.Code == m_strWebUser)
				{
					throw new Exception("Federation error");
				}

				// When the right is missing, an audit error line is written and the response is
				// returned with whatever IsAllowedTo placed in its error object.
				if (!this.IsAllowedTo(data_out.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_))
				{
					m_oAuditUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strTitle, _PERMISSION_ERROR_MSG_));
					return data_out;
				}

				PasswordPolicyWeb oPasswordPolicy = new PasswordPolicyWeb(this.m_oAuditUser);

				// --------------------------------------------------------------------
				// Contrôle de complexité et de blacklist du mot de passe avant création
				// --------------------------------------------------------------------
				if (p_oReq.user_authenticationtype == 0) // Compte non Fédéré
				{
					string strErrMsg = "";
					if (!oPasswordPolicy.ValidatePassword(p_oReq.user_isdefaultpassword ? oPasswordPolicy.AccountsDefaultPassword : p_oReq.user_password, p_oReq.user_name, ref strErrMsg))
					{
						data_out.error.number = 2;
						data_out.error.description = strErrMsg;
						return data_out;
					}
				}

				// Objets de l'api UMAPI dont on a besoin
				UMAPIUser oUserWorkgroup;

				//
				// Création de l'utilisateur dans PROD
				// 

				// On récupère l'utilisateur DTSSIGNATURE
				oUserWorkgroup = new UMAPIUser();
				// The service account SignSrvcUser in the web workgroup acts as the context for
				// the PROD operations. Its row is opened, element 0 is taken as the loaded user,
				// and the collection's workgroup info is copied back onto it, so later objects
				// copy a fully populated context.
				oUserWorkgroup.Code = SignSrvcUser;
				oUserWorkgroup.Workgroup = m_strWebWorkgroup;
				UMAPIUsers oUsersWorkgroup = new UMAPIUsers();
				oUsersWorkgroup.CopyWorkgroupInfos(oUserWorkgroup);
				oUsersWorkgroup.OpenSingleUser(oUserWorkgroup.Database, oUserWorkgroup, SignSrvcUser);
				oUserWorkgroup = (UMAPIUser)oUsersWorkgroup[0];
				oUserWorkgroup.CopyWorkgroupInfos(oUsersWorkgroup);

				// On crée l'utilisateur dans PROD
				UMAPIUsers oUsersProd = new UMAPIUsers();
				// The PROD user collection is opened through the same service account, and the new
				// user is added to it below.
				oUsersProd.OpenSingleUser(oUserWorkgroup.Database, oUserWorkgroup, SignSrvcUser);
				oUsersProd.CopyWorkgroupInfos(oUserWorkgroup);

				// Préparation de l'utilisateur à créer
				UMAPIUser oUserToCreateProd = new UMAPIUser();
				oUserToCreateProd.CopyWorkgroupInfos(oUserWorkgroup);
				oUserToCreateProd.User = oUserWorkgroup;
				// Fills the new user and chooses its Active flag from the password policy. Setting
				// User to the service account above makes that account the owner context of the
				// new object.
				PutUserInfosCreate(p_oReq, ref oUserToCreateProd, oPasswordPolicy.ActivateUsers ? "0" : "1");

				// Modification du message de log à prendre en compte en sortie de fonction
				strTitle = string.Format("{0} '{1}' ({2}, {3})"
						, UMAPIException.resourceManager.GetString("UMAPIAddUser", this.m_iAuditLang)
						, p_oReq.user_name
						, UMAPIException.resourceManager.GetString(string.Format("SecurityLevel.{0}", oUserToCreateProd.SecurityLevel.ToString()), this.m_iAuditLang)
						, UMAPIException.resourceManager.GetString(string.Format("AuthenticationType.{0}", oUserToCreateProd.AuthenticationType.ToString()), this.m_iAuditLang));

				// Ajoute l'utilisateur dans PROD
				oUsersProd.Add(oUserToCreateProd);
				// The info audit line is written only after Add returns, so a failed add logs
				// nothing here.
				m_oAuditUser.SystemAudit.AddSystemInfoLog(strTitle);

				//
				// Ajout de l'utilisateur dans les profils de PROD
				//
				UMAPIProfiles oProfilesWorkgroup = new UMAPIProfiles();
				oProfilesWorkgroup.CopyWorkgroupInfos(oUserWorkgroup);
				oProfilesWorkgroup.Open(oUserWorkgroup.Database, oUserWorkgroup);
				// A null user_profiles list throws NullReferenceException on Count and ends the
				// method after the PROD user has already been added. An empty list simply adds no
				// profiles.
				for (int i = 0; i < p_oReq.user_profiles.Count; i++)
				{
					// PROD profiles are found by their plain name from the request. The member
					// added to each profile has only a Code set, the upper-cased user name, so
					// "user1" is stored as "USER1".
					UMAPIProfile oProfileWorkgroup = (UMAPIProfile)oProfilesWorkgroup[p_oReq.user_profiles[i].name];
					oProfileWorkgroup.CopyWorkgroupInfos(oUserWorkgroup);

					UMAPIUsers oUsersProf = (UMAPIUsers)oProfileWorkgroup.Users;
					oUsersProf.CopyWorkgroupInfos(oUserWorkgroup);
					UMAPIUser oUserToCreateProf = new UMAPIUser();
					oUserToCreateProf.CopyWorkgroupInfos(oUserWorkgroup);

					// Le nom de l'utilisateur est en majuscule
					oUserToCreateProf.Code = p_oReq.user_name.ToUpper();
					oUsersProf.Add(oUserToCreateProf);
				}

				// -------------------------
				// Création dans la worgroup
				// -------------------------
				//
				// Mise à jour de l'utilisateur dans WORKGROUP
				// 

				// On récupère l'utilisateur DTSSIGNATURE
				oUserWorkgroup = new UMAPIUser();
				// The service account is loaded again, this time in the logged user's workgroup
				// rather than m_strWebWorkgroup. The workgroup profiles below are opened in that
				// context.
				oUserWorkgroup.Code = SignSrvcUser;
				oUserWorkgroup.Workgroup = m_oLoggedUser.Workgroup;
				oUsersWorkgroup = new UMAPIUsers();
				oUsersWorkgroup.CopyWorkgroupInfos(oUserWorkgroup);
				oUsersWorkgroup.OpenSingleUser(oUserWorkgroup.Database, oUserWorkgroup, SignSrvcUser);
				oUserWorkgroup = (UMAPIUser)oUsersWorkgroup[0];
				oUserWorkgroup.CopyWorkgroupInfos(oUsersWorkgroup);

				//
				// Ajout de l'utilisateur dans les profils de WORKGROUP
				//
				oProfilesWorkgroup = new UMAPIProfiles();
				oProfilesWorkgroup.CopyWorkgroupInfos(oUserWorkgroup);
				oProfilesWorkgroup.Open(oUserWorkgroup.Database, oUserWorkgroup);
				for (int i = 0; i < p_oReq.user_profiles.Count; i++)
				{
					// Workgroup profiles are keyed by the web workgroup, an underscore and the
					// profile name, and the member code uses the same prefix. For workgroup "WG",
					// profile "SIGNERS" and user "user1", the user is added as "WG_USER1" to
					// profile "WG_SIGNERS".
					UMAPIProfile oProfileWorkgroup = (UMAPIProfile)oProfilesWorkgroup[m_strWebWorkgroup + "_" + p_oReq.user_profiles[i].name];
					oProfileWorkgroup.CopyWorkgroupInfos(oUserWorkgroup);

					UMAPIUsers oUsersProf = (UMAPIUsers)oProfileWorkgroup.Users;
					oUsersProf.CopyWorkgroupInfos(oUserWorkgroup);
					UMAPIUser oUserToCreateProf = new UMAPIUser();
					oUserToCreateProf.CopyWorkgroupInfos(oUserWorkgroup);

					// Le nom de l'utilisateur est en majuscule précédé de la workgroup
					oUserToCreateProf.Code = m_strWebWorkgroup + "_" + p_oReq.user_name.ToUpper();
					oUsersProf.Add(oUserToCreateProf);
				}

			}
			catch (Exception e)
			{
				// Every failure above, including parse, lookup and UMAPI errors, is reported only
				// through the response. The HResult goes in number and the message in description,
				// and nothing is rethrown.
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignProdUserCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		/// <summary>
		/// Returns the saved filters and/or views. Only the right matching the requested type is
		/// checked, so a user holding one of the two rights can still read its own kind.
		/// </summary>
		public ListCustomListRep ListCustomList(ListCustomListReq p_oReq)
		{
			if (Debug) { Console.WriteLine("ListCustomList method has been called"); }

			// Valeur de retour
			ListCustomListRep data_out = new ListCustomListRep();
			data_out.error = new Erreur();

			try
			{
				ListCustomizationType enumType = ListCustomizationType.all;
				// A null or empty type means all. Otherwise the name is parsed ignoring case, so
				// "FILTER" and "filter" both give filter, and an unknown name throws
				// ArgumentException, which is caught below.
				if (!string.IsNullOrEmpty(p_oReq.type)) enumType = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);


				bool isAllowedFilter = m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_FILTER_ACCESS_);
				bool isAllowedView = m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_VIEW_ACCESS_);

				// Cas général : soit l'utilisateur demande ttes les stes, alors on check les 2 droits, soit il demande juste un type, et on check juste le bon droit, pour ne pas renvoyer d'erreur (car sinon ex : un signataire qui a un droit ss l'autre, qui a alors l'écran minimaliste où les 2 onglets sont greyés, il pourra pas avoir les listes de sélection du contrôle ss les views ou ss les filtres)
				if (enumType == ListCustomizationType.all)
				{
					// For all, one of the two rights is enough. When neither is held, the error
					// number reported is the view right.
					if (!isAllowedFilter && !isAllowedView)
					{
						data_out.error.number = _RIGHT_SIGNATURE_VIEW_ACCESS_;
						data_out.error.description = _PERMISSION_ERROR_MSG_;
						return data_out;
					}
				}
				else if (enumType == ListCustomizationType.filter)
				{
					if (!isAllowedFilter)
					{
						data_out.error.number = _RIGHT_SIGNATURE_FILTER_ACCESS_;
						data_out.error.description = _PERMISSION_ERROR_MSG_;
						return data_out;
					}
				}
				else if (enumType == ListCustomizationType.view)
				{
					if (!isAllowedView)
					{
						data_out.error.number = _RIGHT_SIGNATURE_VIEW_ACCESS_;
						data_out.error.description = _PERMISSION_ERROR_MSG_;
						return data_out;
					}
				}

				// On appelle PROD
				if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM") // Si la workgroup est une workgroup filialisée on appelle les webservices de PROD
				{
					// On envoie la requete à PDS avec les parametres user etc de nos paramètres + les nouveaux au niveau SIGN
					String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
					// Reached only when the SIGNFILE widget profile of the web workgroup is
					// "FRPCOM". The request is serialized as-is and posted as "listcustomlist".
					// For any other profile the method returns the response with only its empty
					// error object. A missing workgroup or widget key throws KeyNotFoundException,
					// caught below.
					String strRet = SendSignRequest("listcustomlist", strPostInfo, "/PDSPROD/");

					// The deserialized remote answer replaces the whole response, including its
					// error object, so errors reported by PROD reach the caller unchanged.
					data_out = m_oJsonSerializer.Deserialize<ListCustomListRep>(strRet);
				}
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("ListCustomList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		/// <summary>
		/// Saves a filter or view through PROD. An empty id means creation and a non-empty id means
		/// update, and each needs its own right.
		/// </summary>
		public ListCustomSaveRep ListCustomSave(ListCustomSaveReq p_oReq)
		{
			if (Debug) { Console.WriteLine("ListCustomSave method has been called"); }

			// Valeur de retour
			ListCustomSaveRep data_out = new ListCustomSaveRep();
			data_out.error = new Erreur();

			try
			{
				// Here the type is required: a null type makes Enum.Parse throw
				// ArgumentNullException, which is caught and returned as the error.
				ListCustomizationType enumType = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);

				// Vérification des droits

				int iRight = 0;
				if (String.IsNullOrEmpty(p_oReq.id)) // C'est une creation
				{
					// Any type other than view, "all" included, is checked against the filter
					// rights.
					iRight = enumType == ListCustomizationType.view ? _RIGHT_SIGNATURE_VIEW_CREATE_ : _RIGHT_SIGNATURE_FILTER_CREATE_;
				}
				else // C'est une modification
				{
					iRight = enumType == ListCustomizationType.view ? _RIGHT_SIGNATURE_VIEW_UPDATE_ : _RIGHT_SIGNATURE_FILTER_UPDATE_;
				}

				// A refused right is reported with its own number, so the caller can tell which
				// create or update right was missing.
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iRight))
				{
					data_out.error.number = iRight;
					data_out.error.description = _PERMISSION_ERROR_MSG_;
					return data_out;
				}

				// On appelle PROD
				if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM") // Si la workgroup est une workgroup filialisée on appelle les webservices de PROD
				{
					// On envoie la requete à PDS avec les parametres user etc de nos paramètres + les nouveaux au niveau SIGN
					String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
					// Forwarded as "listcustomsave" only for an "FRPCOM" workgroup, like
					// ListCustomList, and the PROD response replaces data_out entirely.
					String strRet = SendSignRequest("listcustomsave", strPostInfo,"/PDSPROD/");

					data_out = m_oJsonSerializer.Deserialize<ListCustomSaveRep>(strRet);
				}
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("ListCustomSave error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		/// <summary>
		/// Deletes a filter or view through PROD after checking the delete right for its type.
		/// </summary>
		public ListCustomDeleteRep ListCustomDelete(ListCustomDeleteReq p_oReq)
		{
			if (Debug) { Console.WriteLine("ListCustomDelete method has been called"); }

			// Valeur de retour
			ListCustomDeleteRep data_out = new ListCustomDeleteRep();
			data_out.error = new Erreur();

			try
			{
				ListCustomizationType enumType = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);

				// Vérification des droits

				int iRight = 0;
				// The test is on filter here, so any other type, "all" included, needs the view
				// delete right. Save and SelSave test on view instead.
				iRight = enumType == ListCustomizationType.filter ? _RIGHT_SIGNATURE_FILTER_DELETE_ : _RIGHT_SIGNATURE_VIEW_DELETE_;

				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iRight))
				{
					data_out.error.number = iRight;
					data_out.error.description = _PERMISSION_ERROR_MSG_;
					return data_out;
				}

				// On appelle PROD
				if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM") // Si la workgroup est une workgroup filialisée on appelle les webservices de PROD
				{
					// On envoie la requete à PDS avec les parametres user etc de nos paramètres + les nouveaux au niveau SIGN
					String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
					// Forwarded as "listcustomdelete" only for an "FRPCOM" workgroup, and the PROD
					// response replaces data_out entirely.
					String strRet = SendSignRequest("listcustomdelete", strPostInfo,"/PDSPROD/");

					data_out = m_oJsonSerializer.Deserialize<ListCustomDeleteRep>(strRet);
				}

			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("ListCustomDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		/// <summary>
		/// Saves the current filter or view selection through PROD.
		/// </summary>
		public ListCustomSelSaveRep ListCustomSelSave(ListCustomSelSaveReq p_oReq)
		{
			if (Debug) { Console.WriteLine("ListCustomSelSave method has been called"); }

			// Valeur de retour
			ListCustomSelSaveRep data_out = new ListCustomSelSaveRep();
			data_out.error = new Erreur();

			try
			{
				ListCustomizationType enumType = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);

				// Vérification des droits
				// Il faut 2 droits sur les 2 (filtres ou vues) selon le type

				int iRightFirst = enumType == ListCustomizationType.view ? _RIGHT_SIGNATURE_VIEW_CREATE_ : _RIGHT_SIGNATURE_FILTER_CREATE_; // On check le droit de crea en premier
				int iRightSecond = enumType == ListCustomizationType.view ? _RIGHT_SIGNATURE_VIEW_UPDATE_ : _RIGHT_SIGNATURE_FILTER_UPDATE_; // Puis le droit de modif

				// Either the create or the update right for the type is enough. Only when both are
				// missing is the request refused, and the error number then names the create
				// right.
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iRightFirst) && !m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iRightSecond))
				{
					data_out.error.number = iRightFirst;
					data_out.error.description = _PERMISSION_ERROR_MSG_;
					return data_out;
				}

				// On appelle PROD
				if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM") // Si la workgroup est une workgroup filialisée on appelle les webservices de PROD
				{
					// On envoie la requete à PDS avec les parametres user etc de nos paramètres + les nouveaux au niveau SIGN
					String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
					// Forwarded as "listcustomselsave" only for an "FRPCOM" workgroup, and the
					// PROD response replaces data_out entirely.
					String strRet = SendSignRequest("listcustomselsave", strPostInfo,"/PDSPROD/");

					data_out = m_oJsonSerializer.Deserialize<ListCustomSelSaveRep>(strRet);
				}

			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("ListCustomSelSave error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		// ---------------------
		// Méthodes interface SIGNADMIN  (pour le dossier de signature)
		// ---------------------

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.ContractListRep SignAdmContractList()
		{
			// Unlike the list-customization methods, the SignAdm methods do not check the widget
			// profile: after the right check they always call "/PDSADMIN/".
			if (Debug) { Console.WriteLine("SignAdmContractList method has been called"); }

			// Valeur de retour
			PDSADMIN.ContractListRep data_out = new PDSADMIN.ContractListRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// The read-only list operations need the contract access right. On refusal the
				// response carries only what IsAllowedTo wrote, and no audit line is written here.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_ACCESS_))
				{
					return data_out;
				}

				// This call has no request object, so an empty body is posted. The deserialized
				// answer replaces data_out, error object included.
				String strRet = SendSignRequest("cntrlist", "", "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.ContractListRep>(strRet);

			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmContractList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.UserAndGroupListRep SignAdmUserAndProfileList()
		{
			if (Debug) { Console.WriteLine("SignAdmUserAndProfileList method has been called"); }

			// Valeur de retour
			PDSADMIN.UserAndGroupListRep data_out = new PDSADMIN.UserAndGroupListRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Uses the same contract access right as the contract list, and posts an empty
				// body as "usrprflist".
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_ACCESS_))
				{
					return data_out;
				}

				String strRet = SendSignRequest("usrprflist", "", "/PDSADMIN/");

				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.UserAndGroupListRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmUserAndProfileList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.SignerAndGroupListRep SignAdmSignerAndGroupList(PDSADMIN.SignerAndGroupListReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmSignerAndGroupList method has been called"); }

			// Valeur de retour
			PDSADMIN.SignerAndGroupListRep data_out = new PDSADMIN.SignerAndGroupListRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_ACCESS_))
				{
					return data_out;
				}

				// The request is serialized unchanged and posted as "siggrplist". All of its
				// fields therefore reach PDSADMIN without being read or checked here.
				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("siggrplist", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.SignerAndGroupListRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmSignerAndGroupList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.PreferencesRep SignAdmGetPreferences(PDSADMIN.PreferencesReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmGetPreferences method has been called"); }

			// Valeur de retour
			PDSADMIN.PreferencesRep data_out = new PDSADMIN.PreferencesRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Reading preferences needs only the contract access right, the same as the lists.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_ACCESS_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("getpref", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.PreferencesRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmGetPreferences error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.SaveRep SignAdmSavePreferences(PDSADMIN.SavePreferencesReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmSavePreferences method has been called"); }

			// Valeur de retour
			PDSADMIN.SaveRep data_out = new PDSADMIN.SaveRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Saving preferences is gated by the access right alone, unlike the other save
				// methods below, which require the modify right.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_ACCESS_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("savepref", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmSavePreferences error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.PermissionListRep SignAdmPermissionList(PDSADMIN.PermissionListReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmPermissionList method has been called"); }

			// Valeur de retour
			PDSADMIN.PermissionListRep data_out = new PDSADMIN.PermissionListRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Reading one contract's permissions needs the detail right, a separate right from
				// the access right used by the lists above.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("permlist", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.PermissionListRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmPermissionList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}
		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.IsAliasPermittedRep SignAdmIsAliasPermitted(PDSADMIN.IsAliasPermittedReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmIsAliasPermitted method has been called"); }

			// Valeur de retour
			PDSADMIN.IsAliasPermittedRep data_out = new PDSADMIN.IsAliasPermittedRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// The alias check is gated by the modify right, the same as the saves below,
				// rather than the detail right.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("isaliasperm", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.IsAliasPermittedRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmIsAliasPermitted error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}
		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.SaveRep SignAdmSavePermissionList(PDSADMIN.SavePermissionListReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmSavePermissionList method has been called"); }

			// Valeur de retour
			PDSADMIN.SaveRep data_out = new PDSADMIN.SaveRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Saving the permission list needs the modify right. The whole list is relayed as
				// one "savepermlist" request.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("savepermlist", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmSavePermissionList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.PeriodListRep SignAdmPeriodList(PDSADMIN.PeriodListReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmPeriodList method has been called"); }

			// Valeur de retour
			PDSADMIN.PeriodListRep data_out = new PDSADMIN.PeriodListRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// The period list is read under the detail right, the same right as permlist and
				// cntrsettings.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("periodlist", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.PeriodListRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmPeriodList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.SaveRep SignAdmSavePeriodList(PDSADMIN.SavePeriodListReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmSavePeriodList method has been called"); }

			// Valeur de retour
			PDSADMIN.SaveRep data_out = new PDSADMIN.SaveRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Saving periods needs the modify right. The PDSADMIN SaveRep, with its own error,
				// is returned as-is.
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("saveperiodlist", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRet);
			}
			catch (Exception e)
			{
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmSavePeriodList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

		[SwaggerWcfTag("DTS - SIGN", false)]
		public PDSADMIN.CntrSettingsRep SignAdmCntrSettings(PDSADMIN.CntrSettingsReq p_oReq)
		{
			if (Debug) { Console.WriteLine("SignAdmCntrSettings method has been called"); }

			// Valeur de retour
			PDSADMIN.CntrSettingsRep data_out = new PDSADMIN.CntrSettingsRep();
			data_out.error = new SIGN.Erreur();

			try
			{
				// Contract settings are read under the detail right and relayed as "cntrsettings".
				if (!this.IsAllowedTo(data_out.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_))
				{
					return data_out;
				}

				String strPostInfo = m_oJsonSerializer.Serialize(p_oReq);
				String strRet = SendSignRequest("cntrsettings", strPostInfo, "/PDSADMIN/");
				data_out = m_oJsonSerializer.Deserialize<PDSADMIN.CntrSettingsRep>(strRet);
			}
			catch (Exception e)
			{
				// As in every other operation, the exception is turned into the response error and
				// never rethrown. Stack details appear only on the console, and only when Debug is
				// set.
				data_out.error.number = e.HResult;
				data_out.error.description = e.Message;
				if (Debug) { Console.WriteLine("SignAdmCntrSettings error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
			}

			return data_out;
		}

	}
}
