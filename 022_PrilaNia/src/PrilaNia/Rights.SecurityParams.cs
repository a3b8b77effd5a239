/*
 * Exposes five web operations that each update one group of account and security settings. Each
 * one runs the same guard sequence before it changes anything: it requires admin security level,
 * then the specific right, then the four-eyes rule. Each failed guard writes an audit error line
 * and returns an error code and message instead of throwing. Four of the operations then copy only
 * the fields the caller supplied into a PasswordPolicyWeb built from the logged-in user, with -1
 * (or null for strings) meaning "leave unchanged". The fifth writes two values into the registry
 * under the current workgroup. Any exception is caught and returned as HResult and message in the
 * same result object.
 */
using System;
using System.Data;
using static System.Console;
using System.Text;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.CompilerServices;
using System.Web;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.DirectoryServices;
using System.Diagnostics.CodeAnalysis;
using XRTPROTLib;
using Microsoft.Win32;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace PrilaNia
{
public partial class Rights : IRights
	{
		/// <summary>
		/// Updates the password policy: digit, capital-letter and length minimums, history length,
		/// the user-name check, the default password and its validity, the account password
		/// validity, and the lockout count and period. It also updates the logged user's
		/// trusted-connection flag. The result has error filled in only when a guard fails or an
		/// exception is caught.
		/// </summary>
		[SwaggerWcfTag("Rights - Parameters")]
		public RetourParamsUpdate ParamsUpdatePassword(DataParamsUpdatePassword data_in)
		{
			// debug only

			if (Rights.Debug) WriteLine("ParamsUpdatePassword method has been called");

			// The error object is created before any check so that every early return and the
			// catch block can set fields on it without a null test.
			RetourParamsUpdate data_out = new RetourParamsUpdate();
			data_out.error = new Erreur();

			// The guard checks sit inside the try, so an exception from the audit or rights calls
			// is also reported through error.number and error.description.
			try
			{
				// Manage user
				if (m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umapiSecLevelAdmin)
				{
					// The audit text is the localized "Audit.UMAPIChangeSettings" resource
					// formatted with "*" as its argument, then " : " and the level error message,
					// in the audit language m_iAuditLang.
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettings", this.m_iAuditLang), (object)"*"), (object)_LEVEL_ERROR_MSG_);
					m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					// A caller that is not admin gets _RIGHT_LEVEL_ as the error number, which
					// tells it apart from a permission failure.
					data_out.error.number     = Rights._RIGHT_LEVEL_;
					data_out.error.description = Rights._LEVEL_ERROR_MSG_;
					return data_out;
				}
				// The right constant is cast to UmapiFunctionsEnum, so it must match a value that
				// IsAllowedTo understands.
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_PARAMS_PASSWORD_))
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettings", this.m_iAuditLang), (object)"*"), (object)_PERMISSION_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					// On a permission failure the error number is the right constant itself, so
					// each operation reports its own distinct code.
					data_out.error.number = Rights._RIGHT_PARAMS_PASSWORD_;
					data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
					return data_out;
				}

				// The policy object is built from the logged user. The four-eyes test below runs
				// only when FourEyesParams is on, and it rejects the call if the current web user
				// was the last one to change the "PASSWORD" group.
				PasswordPolicyWeb oPwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

				// Four Eyes
				if (oPwdPolicy.FourEyesParams && oPwdPolicy.FourEyesIsLastUser("PASSWORD", m_strWebUser)) 
				{
					// This four-eyes rejection is audited in the same "resource : message" form as
					// the other two guards, but with the four-eyes message.
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettings", this.m_iAuditLang), (object)"*"), (object)_4EYES_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._4EYES_ERROR_;
					data_out.error.description = Rights._4EYES_ERROR_MSG_;
					return data_out;
				}
				// The current web user is recorded as the last editor of "PASSWORD" before any
				// setting is applied. The call therefore runs even if a later assignment throws,
				// and also when the request changes nothing.
				oPwdPolicy.FourEyesInsertLastUser("PASSWORD", m_strWebUser);

				// Tri-state integer convention used throughout: -1 leaves the setting alone, 1
				// means true, and any other value such as 0 means false.
				if (data_in.bTrustedConnection != -1)
				{
					// The current value is compared before it is assigned, so the setter runs only
					// when the value really changes.
					if (m_oLoggedUser.TrustedConnection != (data_in.bTrustedConnection == 1))
					{
						m_oLoggedUser.TrustedConnection = (data_in.bTrustedConnection == 1);
					}
				}

				// Numeric minimums are copied as given; apart from the -1 sentinel, no range is
				// checked here.
				if (data_in.iAccountsMinDigitsInPassword != -1)
				{
					if (oPwdPolicy.AccountsMinDigitsInPassword != data_in.iAccountsMinDigitsInPassword)
					{
						oPwdPolicy.AccountsMinDigitsInPassword = data_in.iAccountsMinDigitsInPassword;
					}
				}

				if (data_in.iAccountsMinCapLettersInPassword != -1)
				{
					if (oPwdPolicy.AccountsMinCapLettersInPassword != data_in.iAccountsMinCapLettersInPassword)
					{
						oPwdPolicy.AccountsMinCapLettersInPassword = data_in.iAccountsMinCapLettersInPassword;
					}
				}

				// For example, iAccountsMinPasswordLength = 8 with a stored 6 assigns 8, and -1
				// keeps 6.
				if (data_in.iAccountsMinPasswordLength != -1)
				{
					if (oPwdPolicy.AccountsMinPasswordLength != data_in.iAccountsMinPasswordLength)
					{
						oPwdPolicy.AccountsMinPasswordLength = data_in.iAccountsMinPasswordLength;
					}
				}

				// The history length follows the same rule: any value other than -1, including 0,
				// is written through.
				if (data_in.iAccountsCheckPasswordsHistoryLength != -1)
				{
					if (oPwdPolicy.AccountsCheckPasswordsHistoryLength != data_in.iAccountsCheckPasswordsHistoryLength)
					{
						oPwdPolicy.AccountsCheckPasswordsHistoryLength = data_in.iAccountsCheckPasswordsHistoryLength;
					}
				}

				// This uses the same tri-state mapping: 1 turns the user-name check on, and 0 or
				// any other non -1 value turns it off.
				if (data_in.bAccountsCheckPasswordsDifferFromUserName != -1)
				{
					if (oPwdPolicy.AccountsCheckPasswordsDifferFromUserName != (data_in.bAccountsCheckPasswordsDifferFromUserName == 1))
					{
						oPwdPolicy.AccountsCheckPasswordsDifferFromUserName = (data_in.bAccountsCheckPasswordsDifferFromUserName == 1);
					}
				}

				// A null string means unchanged. An empty string is not null, so "" is assigned
				// and replaces the stored default password.
				if (data_in.sAccountsDefaultPassword != null)
				{
					if (oPwdPolicy.AccountsDefaultPassword != data_in.sAccountsDefaultPassword)
					{
						oPwdPolicy.AccountsDefaultPassword = data_in.sAccountsDefaultPassword;
					}
				}

				// The default-password validity is looked at only when this same request carries a
				// non-empty default password. Sending only the period fields does nothing.
				if (data_in.sAccountsDefaultPassword != null && data_in.sAccountsDefaultPassword != "")
				{
				    if (data_in.iAccountsDefaultPasswordValidityPeriodType != -1)
				    {
					    // Period type 0 is stored as TimeSpan.MinValue. The same marker is used
					    // for the account validity below.
					    if (data_in.iAccountsDefaultPasswordValidityPeriodType == 0)
					    {
						    if (oPwdPolicy.AccountsDefaultPasswordValidityPeriod != TimeSpan.MinValue)
						    {
							    oPwdPolicy.AccountsDefaultPasswordValidityPeriod = TimeSpan.MinValue;
						    }
					    }
					    else
					    {
						    // A count of 0 or less is ignored, leaving the stored period as it
						    // was. Type 1 multiplies by 7 and any other type by 1. For example,
						    // type 1 with count 3 gives 21 days, and type 2 with count 3 gives 3
						    // days.
						    if (data_in.iAccountsDefaultPasswordValidityPeriodCount > 0)
						    {
							    // 1 : Weeks
							    // 2 : Days
							    TimeSpan m_iAccountsDefaultPasswordValidityPeriodTotalDays = new TimeSpan(data_in.iAccountsDefaultPasswordValidityPeriodCount * (data_in.iAccountsDefaultPasswordValidityPeriodType == 1 ? 7 : 1), 0, 0, 0);
							    // This compares TimeSpan values, so 21 days sent as weeks and 21
							    // sent as days are the same and cause no assignment.
							    if (oPwdPolicy.AccountsDefaultPasswordValidityPeriod != m_iAccountsDefaultPasswordValidityPeriodTotalDays)
							    {
								    oPwdPolicy.AccountsDefaultPasswordValidityPeriod = m_iAccountsDefaultPasswordValidityPeriodTotalDays;
							    }
						    }
					    }
				    }
				}

				// The account password validity uses the same type and count scheme as the default
				// password. Unlike that setting, it does not depend on a default password being
				// sent.
				if (data_in.iAccountsPasswordValidityPeriodType != -1)
				{
					if (data_in.iAccountsPasswordValidityPeriodType == 0)
					{
						if (oPwdPolicy.AccountsPasswordValidityPeriod != TimeSpan.MinValue)
						{
							oPwdPolicy.AccountsPasswordValidityPeriod = TimeSpan.MinValue;
						}
					}
					else
					{
						// 1 : Weeks
						// 2 : Days
						if (data_in.iAccountsPasswordValidityPeriodCount > 0)
						{
							// For example, type 1 with count 2 gives new TimeSpan(14, 0, 0, 0),
							// and type 2 with count 2 gives 2 days.
							TimeSpan m_iAccountsPasswordValidityPeriodTotalDays = new TimeSpan(data_in.iAccountsPasswordValidityPeriodCount * (data_in.iAccountsPasswordValidityPeriodType == 1 ? 7 : 1), 0, 0, 0);
							if (oPwdPolicy.AccountsPasswordValidityPeriod != m_iAccountsPasswordValidityPeriodTotalDays)
							{
								oPwdPolicy.AccountsPasswordValidityPeriod = m_iAccountsPasswordValidityPeriodTotalDays;
							}
						}
					}
				}

				// The attempt count is stored whenever it is supplied, including 0.
				if (data_in.iAccountsLockoutAfterAttemtsCount != -1)
				{
				    if (oPwdPolicy.AccountsLockoutAfterAttemtsCount != data_in.iAccountsLockoutAfterAttemtsCount)
				    {
					    oPwdPolicy.AccountsLockoutAfterAttemtsCount = data_in.iAccountsLockoutAfterAttemtsCount;
				    }

				    // The lockout period is considered only when this request's attempt count is
				    // positive. Sending 0 attempts leaves the stored period untouched.
				    if (data_in.iAccountsLockoutAfterAttemtsCount > 0)
				    {
					    if (data_in.iAccountsLockoutPeriodType != -1)
					    {
						    // This passes when the count is positive, or when the type is outside
						    // 2..5 (for example 1 or 1000), since those types do not use the
						    // count. Type 3 with count 0 fails, and nothing is changed.
						    if ((data_in.iAccountsLockoutPeriodCount > 0) || ((data_in.iAccountsLockoutPeriodType < 2) || (data_in.iAccountsLockoutPeriodType > 5)))
						    {
							    // Period Type
							    // 2 : Days
							    // 3 : Hours
							    // 4 : Minutes
							    // 5 : Seconds
							    // 1000 : Always
							    TimeSpan m_iAccountsLockoutPeriodTotalDays;
							    // Each type maps the count to one TimeSpan component. For example,
							    // type 4 with count 15 gives 15 minutes, and type 2 with count 1
							    // gives 1 day.
							    switch (data_in.iAccountsLockoutPeriodType)
							    {
								    case 5:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(0, 0, 0, data_in.iAccountsLockoutPeriodCount); break;
								    case 4:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(0, 0, data_in.iAccountsLockoutPeriodCount, 0); break;
								    case 3:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(0, data_in.iAccountsLockoutPeriodCount, 0, 0); break;
								    case 2:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(data_in.iAccountsLockoutPeriodCount, 0, 0, 0); break;
								    // Type 1000 is stored as TimeSpan.MaxValue, the value the
								    // method's own comment labels "Always".
								    case 1000:  m_iAccountsLockoutPeriodTotalDays = TimeSpan.MaxValue; break;
								    // Any other type that reaches here, such as 1 or 7, is stored
								    // as TimeSpan.MinValue.
								    default: m_iAccountsLockoutPeriodTotalDays = TimeSpan.MinValue; break;
							    }
							    if (oPwdPolicy.AccountsLockoutPeriod != m_iAccountsLockoutPeriodTotalDays)
							    {
								    oPwdPolicy.AccountsLockoutPeriod = m_iAccountsLockoutPeriodTotalDays;
							    }
						    }
					    }
				    }
				}
            }
			catch (Exception ex)
			{
				// Settings already assigned before the exception are not rolled back here; only
				// the error fields report the failure.
				data_out.error.number = ex.HResult;
				data_out.error.description = ex.Message;
			}

			return data_out;
		}
		
		/// <summary>
		/// Updates the lockout count and lockout period for OTP second-factor attempts. It uses the
		/// right _RIGHT_PARAMS_DBL_AUTH_ and the four-eyes group "DBLAUTH", and otherwise follows
		/// the same guards and lockout rules as ParamsUpdatePassword.
		/// </summary>
		[SwaggerWcfTag("Rights - Parameters")]
		public RetourParamsUpdate ParamsUpdateDblAuth(DataParamsUpdateDblAuth data_in)
		{
			// debug only
			if (Rights.Debug) WriteLine("ParamsUpdateDblAuth method has been called");

			RetourParamsUpdate data_out = new RetourParamsUpdate();
			data_out.error = new Erreur();

			try
			{

				// Manage user
				if (m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umapiSecLevelAdmin)
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettings", this.m_iAuditLang), (object)"*"), (object)_LEVEL_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_LEVEL_;
					data_out.error.description = Rights._LEVEL_ERROR_MSG_;
					return data_out;
				}
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_PARAMS_DBL_AUTH_))
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettings", this.m_iAuditLang), (object)"*"), (object)_PERMISSION_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_PARAMS_DBL_AUTH_;
					data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
					return data_out;
				}

				PasswordPolicyWeb oPwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

				// Four Eyes
				if (oPwdPolicy.FourEyesParams && oPwdPolicy.FourEyesIsLastUser("DBLAUTH", m_strWebUser)) 
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettings", this.m_iAuditLang), (object)"*"), (object)_4EYES_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._4EYES_ERROR_;
					data_out.error.description = Rights._4EYES_ERROR_MSG_;
					return data_out;
				}
				// Marks the current web user as the last editor of "DBLAUTH" before any OTP
				// setting is written.
				oPwdPolicy.FourEyesInsertLastUser("DBLAUTH", m_strWebUser);

				if (data_in.iAccountsLockoutAfterAttemtsCount != -1)
				{
					// The OTP properties are separate from the password lockout ones, so the two
					// counts and periods can differ.
					if (oPwdPolicy.OTPAccountsLockoutAfterAttemtsCount != data_in.iAccountsLockoutAfterAttemtsCount)
					{
						oPwdPolicy.OTPAccountsLockoutAfterAttemtsCount = data_in.iAccountsLockoutAfterAttemtsCount;
					}

					if (data_in.iAccountsLockoutAfterAttemtsCount > 0)
					{
						if (data_in.iAccountsLockoutPeriodType != -1)
						{
							// Same gate as the password lockout: a positive count, or a type
							// outside 2..5 such as 1000, which becomes MaxValue.
							if ((data_in.iAccountsLockoutPeriodCount > 0) || ((data_in.iAccountsLockoutPeriodType < 2) || (data_in.iAccountsLockoutPeriodType > 5)))
							{
								// Period Type
								// 2 : Days
								// 3 : Hours
								// 4 : Minutes
								// 5 : Seconds
								// 1000 : Always
								TimeSpan m_iAccountsLockoutPeriodTotalDays;
								switch (data_in.iAccountsLockoutPeriodType)
								{
									case 5:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(0, 0, 0, data_in.iAccountsLockoutPeriodCount); break;
									case 4:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(0, 0, data_in.iAccountsLockoutPeriodCount, 0); break;
									case 3:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(0, data_in.iAccountsLockoutPeriodCount, 0, 0); break;
									case 2:  m_iAccountsLockoutPeriodTotalDays = new TimeSpan(data_in.iAccountsLockoutPeriodCount, 0, 0, 0); break;
									case 1000:  m_iAccountsLockoutPeriodTotalDays = TimeSpan.MaxValue; break;
									default: m_iAccountsLockoutPeriodTotalDays = TimeSpan.MinValue; break;
								}
								if (oPwdPolicy.OTPAccountsLockoutPeriod != m_iAccountsLockoutPeriodTotalDays)
								{
									oPwdPolicy.OTPAccountsLockoutPeriod = m_iAccountsLockoutPeriodTotalDays;
								}
							}
						}
					}
				}
            }
			catch (Exception ex)
			{
				data_out.error.number = ex.HResult;
				data_out.error.description = ex.Message;
			}

			return data_out;
		}
		
		/// <summary>
		/// Turns data activation and the four-eyes requirement on or off, group by group, using the
		/// same tri-state fields. Its audit lines use the "Audit.UMAPIChangeSettingsActivation"
		/// resource.
		/// </summary>
		[SwaggerWcfTag("Rights - Parameters")]
		public RetourParamsUpdate ParamsUpdateActivation(DataParamsUpdateActivation data_in)
		{
			// debug only
			if (Rights.Debug) WriteLine("ParamsUpdateActivation method has been called");

			RetourParamsUpdate data_out = new RetourParamsUpdate();
			data_out.error = new Erreur();

			try
			{

				// Manage user
				if (m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umapiSecLevelAdmin)
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsActivation", this.m_iAuditLang), (object)"*"), (object)_LEVEL_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_LEVEL_;
					data_out.error.description = Rights._LEVEL_ERROR_MSG_;
					return data_out;
				}
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_PARAMS_ACTIVATION_))
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsActivation", this.m_iAuditLang), (object)"*"), (object)_PERMISSION_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_PARAMS_ACTIVATION_;
					data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
					return data_out;
				}

				PasswordPolicyWeb oPwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

				// Four Eyes
				if (oPwdPolicy.FourEyesIsLastUser("ACTIVATION", m_strWebUser)) 
				{
					// Here the four-eyes check does not depend on FourEyesParams. A web user who
					// was the last to change "ACTIVATION" is always rejected.
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsActivation", this.m_iAuditLang), (object)"*"), (object)_4EYES_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._4EYES_ERROR_;
					// The description is a fixed English text here, unlike the other four-eyes
					// replies, which use _4EYES_ERROR_MSG_.
					data_out.error.description = "The update of four-eyes and data activation rules is always subject to the four-eyes principle";
					return data_out;
				}
				// The last-editor record is written before the flags, so the next activation
				// change must come from a different web user.
				oPwdPolicy.FourEyesInsertLastUser("ACTIVATION", m_strWebUser);

				// Each activation flag is applied independently. A request with only some fields
				// set to 0 or 1 changes only those.
				if (data_in.bUsersEnabled != -1)
				{
					if (oPwdPolicy.ActivateUsers != (data_in.bUsersEnabled == 1))
					{
						oPwdPolicy.ActivateUsers = (data_in.bUsersEnabled == 1);
					}
				}

				if (data_in.bSitesEnabled != -1)
				{
					if (oPwdPolicy.ActivateSites != (data_in.bSitesEnabled == 1))
					{
						oPwdPolicy.ActivateSites = (data_in.bSitesEnabled == 1);
					}
				}

				if (data_in.bProfilesEnabled != -1)
				{
					if (oPwdPolicy.ActivateProfiles != (data_in.bProfilesEnabled == 1))
					{
						oPwdPolicy.ActivateProfiles = (data_in.bProfilesEnabled == 1);
					}
				}

				if (data_in.bBankexportEnabled != -1)
				{
					if (oPwdPolicy.ActivateBankexport != (data_in.bBankexportEnabled == 1))
					{
						oPwdPolicy.ActivateBankexport = (data_in.bBankexportEnabled == 1);
					}
				}

				if (data_in.bBankreportEnabled != -1)
				{
					if (oPwdPolicy.ActivateBankreport != (data_in.bBankreportEnabled == 1))
					{
						oPwdPolicy.ActivateBankreport = (data_in.bBankreportEnabled == 1);
					}
				}

				if (data_in.bBankdeleteEnabled != -1)
				{
					if (oPwdPolicy.ActivateBankdelete != (data_in.bBankdeleteEnabled == 1))
					{
						oPwdPolicy.ActivateBankdelete = (data_in.bBankdeleteEnabled == 1);
					}
				}

				if (data_in.bWorkflowEnabled != -1)
				{
					if (oPwdPolicy.ActivateWorkflow != (data_in.bWorkflowEnabled == 1))
					{
						oPwdPolicy.ActivateWorkflow = (data_in.bWorkflowEnabled == 1);
					}
				}

				if (data_in.bCtrlprocEnabled != -1)
				{
					if (oPwdPolicy.ActivateCtrlproc != (data_in.bCtrlprocEnabled == 1))
					{
						oPwdPolicy.ActivateCtrlproc = (data_in.bCtrlprocEnabled == 1);
					}
				}

				if (data_in.bFourEyesUsersEnabled != -1)
				{
					if (oPwdPolicy.FourEyesUsers != (data_in.bFourEyesUsersEnabled == 1))
					{
						oPwdPolicy.FourEyesUsers = (data_in.bFourEyesUsersEnabled == 1);
					}
				}

				if (data_in.bFourEyesSitesEnabled != -1)
				{
					if (oPwdPolicy.FourEyesSites != (data_in.bFourEyesSitesEnabled == 1))
					{
						oPwdPolicy.FourEyesSites = (data_in.bFourEyesSitesEnabled == 1);
					}
				}

				if (data_in.bFourEyesProfilesEnabled != -1)
				{
					if (oPwdPolicy.FourEyesProfiles != (data_in.bFourEyesProfilesEnabled == 1))
					{
						oPwdPolicy.FourEyesProfiles = (data_in.bFourEyesProfilesEnabled == 1);
					}
				}

				// FourEyesParams is the switch the other parameter operations read before their
				// own four-eyes test. Turning it off here lets the same user repeat password, OTP,
				// secure and element changes.
				if (data_in.bFourEyesParamsEnabled != -1)
				{
					if (oPwdPolicy.FourEyesParams != (data_in.bFourEyesParamsEnabled == 1))
					{
						oPwdPolicy.FourEyesParams = (data_in.bFourEyesParamsEnabled == 1);
					}
				}

				if (data_in.bFourEyesConceptionEnabled != -1)
				{
					if (oPwdPolicy.FourEyesConception != (data_in.bFourEyesConceptionEnabled == 1))
					{
						oPwdPolicy.FourEyesConception = (data_in.bFourEyesConceptionEnabled == 1);
					}
				}

				if (data_in.bFourEyesCorrespondancesEnabled != -1)
				{
					if (oPwdPolicy.FourEyesCorrespondances != (data_in.bFourEyesCorrespondancesEnabled == 1))
					{
						oPwdPolicy.FourEyesCorrespondances = (data_in.bFourEyesCorrespondancesEnabled == 1);
					}
				}

				if (data_in.bFourEyesThdpartlistEnabled != -1)
				{
					if (oPwdPolicy.FourEyesThdpartlist != (data_in.bFourEyesThdpartlistEnabled == 1))
					{
						oPwdPolicy.FourEyesThdpartlist = (data_in.bFourEyesThdpartlistEnabled == 1);
					}
				}

				if (data_in.bFourEyesBankexportEnabled != -1)
				{
					if (oPwdPolicy.FourEyesBankexport != (data_in.bFourEyesBankexportEnabled == 1))
					{
						oPwdPolicy.FourEyesBankexport = (data_in.bFourEyesBankexportEnabled == 1);
					}
				}

				if (data_in.bFourEyesBankreportEnabled != -1)
				{
					if (oPwdPolicy.FourEyesBankreport != (data_in.bFourEyesBankreportEnabled == 1))
					{
						oPwdPolicy.FourEyesBankreport = (data_in.bFourEyesBankreportEnabled == 1);
					}
				}

				if (data_in.bFourEyesBankdeleteEnabled != -1)
				{
					if (oPwdPolicy.FourEyesBankdelete != (data_in.bFourEyesBankdeleteEnabled == 1))
					{
						oPwdPolicy.FourEyesBankdelete = (data_in.bFourEyesBankdeleteEnabled == 1);
					}
				}

            }
			catch (Exception ex)
			{
				data_out.error.number = ex.HResult;
				data_out.error.description = ex.Message;
			}

			return data_out;
		}

		/// <summary>
		/// Updates certificate-authentication settings: revocation mode and flag, signature and
		/// date checks, and purge period. It uses the right _RIGHT_PARAMS_SECURE_ and the four-eyes
		/// group "SECURE".
		/// </summary>
		[SwaggerWcfTag("Rights - Parameters")]
		public RetourParamsUpdate ParamsUpdateSecure(DataParamsUpdateSecure data_in)
		{
			// debug only
			if (Rights.Debug) WriteLine("ParamsUpdateSecure method has been called");

			RetourParamsUpdate data_out = new RetourParamsUpdate();
			data_out.error = new Erreur();

			try
			{
				// Manage user
				if (m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umapiSecLevelAdmin)
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSecure", this.m_iAuditLang), (object)"*"), (object)_LEVEL_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_LEVEL_;
					data_out.error.description = Rights._LEVEL_ERROR_MSG_;
					return data_out;
				}
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_PARAMS_SECURE_))
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSecure", this.m_iAuditLang), (object)"*"), (object)_PERMISSION_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_PARAMS_SECURE_;
					data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
					return data_out;
				}

				PasswordPolicyWeb oPwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

				// Four Eyes
				if (oPwdPolicy.FourEyesParams && oPwdPolicy.FourEyesIsLastUser("SECURE", m_strWebUser)) 
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSecure", this.m_iAuditLang), (object)"*"), (object)_4EYES_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._4EYES_ERROR_;
					data_out.error.description = Rights._4EYES_ERROR_MSG_;
					return data_out;
				}
				oPwdPolicy.FourEyesInsertLastUser("SECURE", m_strWebUser);

				if (data_in.iSecureAuthenticationCheckCRLMode != -1)
				{
					// The stored mode is compared as its integer value. The request value is then
					// cast to X509RevocationMode (NoCheck 0, Online 1, Offline 2) without any
					// check that it is defined.
					if ((int)oPwdPolicy.SecureAuthenticationCheckCRLMode != data_in.iSecureAuthenticationCheckCRLMode)
					{
						oPwdPolicy.SecureAuthenticationCheckCRLMode = (X509RevocationMode)data_in.iSecureAuthenticationCheckCRLMode;
					}

					// The revocation flag is read only when a mode was also supplied, because it
					// is nested inside the mode block.
					if (data_in.iSecureAuthenticationCheckCRLFlag != -1)
					{
						// With mode 0 (NoCheck) the flag is left as stored. Any other mode value
						// lets the flag be written, cast to X509RevocationFlag.
						if (data_in.iSecureAuthenticationCheckCRLMode != 0)
						{
							if ((int)oPwdPolicy.SecureAuthenticationCheckCRLFlag != data_in.iSecureAuthenticationCheckCRLFlag)
							{
								oPwdPolicy.SecureAuthenticationCheckCRLFlag = (X509RevocationFlag)data_in.iSecureAuthenticationCheckCRLFlag;
							}
						}
					}
				}

				if (data_in.bSecureAuthenticationCheckCertificateSignature != -1)
				{
					if (oPwdPolicy.SecureAuthenticationCheckCertificateSignature != (data_in.bSecureAuthenticationCheckCertificateSignature == 1))
					{
						oPwdPolicy.SecureAuthenticationCheckCertificateSignature = (data_in.bSecureAuthenticationCheckCertificateSignature == 1);
					}
				}

				if (data_in.bSecureAuthenticationCheckCertificateDates != -1)
				{
					if (oPwdPolicy.SecureAuthenticationCheckCertificateDates != (data_in.bSecureAuthenticationCheckCertificateDates == 1))
					{
						oPwdPolicy.SecureAuthenticationCheckCertificateDates = (data_in.bSecureAuthenticationCheckCertificateDates == 1);
					}
				}

				// The purge period is a plain integer copied as given; -1 leaves it unchanged.
				if (data_in.iSecureAuthenticationPurgePeriod != -1)
				{
					if (oPwdPolicy.SecureAuthenticationPurgePeriod != data_in.iSecureAuthenticationPurgePeriod)
					{
						oPwdPolicy.SecureAuthenticationPurgePeriod = data_in.iSecureAuthenticationPurgePeriod;
					}
				}

            }
			catch (Exception ex)
			{
				data_out.error.number = ex.HResult;
				data_out.error.description = ex.Message;
			}

			return data_out;
		}

		/// <summary>
		/// Stores the request's keycode and imprep values in the registry for the current web
		/// workgroup. It uses the right _RIGHT_PARAMS_ELMNTSEC_ and the four-eyes group "ELMNTSEC".
		/// Its audit lines reuse the "Audit.UMAPIChangeSettingsSecure" resource.
		/// </summary>
		[SwaggerWcfTag("Rights - Parameters")]
		public RetourParamsUpdate ParamsUpdateElmntSec(DataParamsUpdateElmntSec data_in)
		{
			// debug only
			if (Rights.Debug) WriteLine("ParamsUpdateElmntSec method has been called");

			RetourParamsUpdate data_out = new RetourParamsUpdate();
			data_out.error = new Erreur();

			try
			{
				// Manage user
				if (m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umapiSecLevelAdmin)
				{
					// This uses the same audit resource key as ParamsUpdateSecure, so the two
					// operations' failures read alike in the audit log.
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSecure", this.m_iAuditLang), (object)"*"), (object)_LEVEL_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_LEVEL_;
					data_out.error.description = Rights._LEVEL_ERROR_MSG_;
					return data_out;
				}
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_PARAMS_ELMNTSEC_))
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSecure", this.m_iAuditLang), (object)"*"), (object)_PERMISSION_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._RIGHT_PARAMS_ELMNTSEC_;
					data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
					return data_out;
				}

				PasswordPolicyWeb oPwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

				// Four Eyes
				if (oPwdPolicy.FourEyesParams && oPwdPolicy.FourEyesIsLastUser("ELMNTSEC", m_strWebUser)) 
				{
					string strErreur = string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSecure", this.m_iAuditLang), (object)"*"), (object)_4EYES_ERROR_MSG_);
					this.m_oLoggedUser.SystemAudit.AddSystemErrorLog(strErreur);
					data_out.error.number = Rights._4EYES_ERROR_;
					data_out.error.description = Rights._4EYES_ERROR_MSG_;
					return data_out;
				}
				oPwdPolicy.FourEyesInsertLastUser("ELMNTSEC", m_strWebUser);
				
				// Registry
				using(RegistryKey TheKey = Registry.LocalMachine.OpenSubKey(
						"Software\\XRT\\Common", true))
				{
					// The TENANTS subkey under LocalMachine Software\XRT\Common is opened for
					// writing and created if it does not exist.
					RegistryKey tenantKey = TheKey.OpenSubKey("TENANTS", true);
					if (tenantKey == null)
					{
						tenantKey = TheKey.CreateSubKey("TENANTS");
					}
					// One subkey per workgroup, named by m_strWebWorkgroup, is opened or created,
					// so different workgroups keep separate values.
					RegistryKey wgKey = tenantKey.OpenSubKey(m_strWebWorkgroup, true);
					if (wgKey == null)
					{
						wgKey = tenantKey.CreateSubKey(m_strWebWorkgroup);
					}
					// Both values are written on every call, with no -1 or null sentinel, so each
					// call overwrites the previous ones.
					wgKey.SetValue("keycode", data_in.keycode);
					wgKey.SetValue("imprep", data_in.imprep);
					// Only TheKey is covered by the using block, so the two subkeys are closed
					// explicitly here.
					wgKey.Close();
					tenantKey.Close();
					TheKey.Close();
				}
            }
			catch (Exception ex)
			{
				// A registry failure, such as missing rights to write LocalMachine, is returned
				// through the same error fields as the other operations.
				data_out.error.number = ex.HResult;
				data_out.error.description = ex.Message;
			}

			return data_out;
		}

	}
}
