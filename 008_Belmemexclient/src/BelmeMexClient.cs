using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Belmemex.client.Internal;
using System.Net.Http;

namespace Belmemex.client
{	
	/// <summary>
	/// Represents a .NET Client wrapper to use the REST service.
	/// </summary>
	[Guid("D63670F4-50EA-4890-9DF7-F14644A8B81B")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FCSAPI.CLIENT")]
	public class BelmeMexClient : IBelmeMexClient
	{
		/// <summary>
		/// Token is typed as Object so COM callers can pass any value.
		/// </summary>
		public Object Token { get; set; }

		/// <summary>
		/// Display the standard form of LOGIN: enter the login / password of the profile and start the FCS session.
		/// </summary>
		public void DoLoginForm(LoginProductID product, string version, string component, LanguageID language)
		{
		}
		
		public void DoLogin(Object p_oReq)
		{
		}

		/// <summary>
		/// Displays the standard change password form.
		/// </summary>
		public void PasswordUpdatingByActionForm()
		{
		}

		public void PasswordUpdatingByAction(Object p_oReq)
		{
		}

		/// <summary>
		/// Get the list of workgroups : [{"code": "PAR"}, {"code": "SOP"}]
		/// </summary>
		public Object WorkgroupList()
		{
			return null;
		}
		
		public Object WorkgroupListNt(Object p_oReq)
		{
			return null;
		}

		public void RefreshToken()
		{
		}
		
		public void DoLoginService(Object p_oReq)
		{
		}

		public void DoLoginServiceExt(Object p_oReq)
		{
		}
		
		public void CheckSession()
		{
		}
		
		public void CheckUser(Object p_oReq)
		{
		}
		
		public void Disconnect()
		{
		}

		public Object ConnectionString(Object p_oReq)
		{
			return null;
		}

		public Object UmDataVersion()
		{
			return null;
		}
		
		public Object UmFeaturesProductKey(Object p_oReq)
		{
			return null;
		}

		public Object ProductRights(Object p_oReq)
		{
			return null;
		}
		
		public Object ParamsInfosForClint()
		{
			return null;
		}

		public void ImpStmt(Object p_oReq)
		{
		}
		
		public void GrpImportBatchStmt(Object p_oReq)
		{
		}

		public void OpeGetDataToCtrl(Object p_oReq)
		{
		}

		public Object UserList(Object p_oReq)
		{
			return null;
		}

		public Object UserInfos(Object p_oReq)
		{
			return null;
		}

		public Object TranscoTableList()
		{
			return null;
		}

		public Object ProfileList()
		{
			return null;
		}

		public Object PwdInfos()
		{
			return null;
		}

		public Object ParamInfosElmntSec()
		{
			return null;
		}
		
		public Object LicenseList()
		{
			return null;
		}

		public Object LicenseDetails(Object p_oReq)
		{
			return null;
		}

		public void LicenseCreateForm()
		{
		}
		
		public void LicenseMigrate(Object p_oReq)
		{
		}

		public Object ProjectList(Object p_oReq)
		{
			return null;
		}
		
		public Object WorkList(Object p_oReq)
		{
			return null;
		}

		public Object FormatList()
		{
			return null;
		}
		
		public Object FamilyList()
		{
			return null;
		}
		
		public Object ProductList()
		{
			return null;
		}
		
		public Object FunctionRights(Object p_oReq)
		{
			return null;
		}

		public Object WorkExec(Object p_oReq)
		{
			return null;
		}
		
		public Object GenericWorkExec(Object p_oReq)
		{
			return null;
		}
		
		public Object OdbcTextSeparator()
		{
			return null;
		}

		public void SetConfigFile(Object p_oReq)
		{
		}

		public Object PayPostTrn(object p_oReq)
		{
			return null;
		}

		public Object PayFollowBatch(object p_oReq)
		{
			return null;
		}

		public Object PayFollowTrnInXrtSolutions(object p_oReq)
		{
			return null;
		}

		public Object GetFrpSessionConnInfo(Object p_oReq)
		{
			return null;
		}
		
		public Object GetSxaCodetrnIssuingagentbic(Object p_oReq)
		{
			return null;
		}
		
		public Object TranscoTranslate(Object p_oReq)
		{
			return null;
		}
		
		public void TranscoDel(Object p_oReq)
		{
		}

		public void TranscoAdd(Object p_oReq)
		{
		}

		public Object GenerateToken(object p_oReq)
		{
			return null;
		}
		
		public Object GetSrvcUrl(object p_oReq)
		{
			return null;
		}
		
		public Object CurrencyList()
		{
			return null;
		}

		public Object PayManageFileAddFile(object p_oReq)
		{
			return null;
		}
		
		public Object PayManageFileCheckAf(object p_oReq)
		{
			return null;
		}
		
		public Object WorkflowList()
		{
			return null;
		}
		
		public Object PrevisionFlowBudget()
		{
			return null;
		}
		
		public void CryptKeySet(Object p_oReq)
		{
		}
		
		public Object CryptKeyGet()
		{
			return null;
		}

		public object ImportWhiteThdPart(object p_oReq)
		{
			return null;
		}		
		
		public Object SignAddSendFile(Object p_oReq)
		{
			return null;
		}

		public Object SignAddFollowFile(Object p_oReq)
		{
			return null;
		}
	}
}
