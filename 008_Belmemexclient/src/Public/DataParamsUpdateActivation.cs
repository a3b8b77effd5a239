using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Contains properties for four-eyes and inactive customers.
	///</summary>
	public class DataParamsUpdateActivation : IDataParamsUpdateActivation
    {
		///<summary>
		/// Do not handle inactive users: 0 or 1 (boolean)
		///</summary>
		public int bUsersEnabled {get; set;}

		///<summary>
		/// Do not handle inactive sites 0 or 1 (boolean)
		///</summary>
		public int bSitesEnabled {get; set;}

		///<summary>
		/// Do not handle inactive profiles: 0 or 1 (boolean)
		///</summary>
		public int bProfilesEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' on users: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesUsersEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' on sites: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesSitesEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' on profiles: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesProfilesEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' parameters: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesParamsEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' on repositories: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesConceptionEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' on mappings: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesCorrespondancesEnabled {get; set;}

		///<summary>
		/// Allow '4 eyes' on third parties: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesThdpartlistEnabled {get; set;}

		///<summary>
		/// Number of users' inactivity delay in days, 0 means they are not deactivated
		///</summary>
		public int iInactiveUsers {get; set;}

		///<summary>
		/// Number of sites inactivity delay in days, 0 means they are not deactivated
		///</summary>
		public int iInactiveSites {get; set;}

		///<summary>
		/// Number of profiles inactivity delay in days, 0 means they are not deactivated
		///</summary>
		public int iInactiveProfiles {get; set;}

		///<summary>
		/// Number of bank exportations inactivity delay in days, 0 means they are not deactivated
		///</summary>
		public int iInactiveBankexport {get; set;}

		///<summary>
		/// Number of bank reportings inactivity delay in days, 0 means they are not deactivated
		///</summary>
		public int iInactiveBankreport {get; set;}

		///<summary>
		/// Allow bank reporting handling with 4-eyes: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesBankreportEnabled {get; set;}

		///<summary>
		/// Allow bank exportation handling with 4-eyes: 0 or 1 (boolean)
		///</summary>
		public int bFourEyesBankexportEnabled {get; set;}

		///<summary>
		/// Do not handle inactive bank reportings: 0 or 1 (boolean)
		///</summary>
		public int bBankreportEnabled {get; set;}

		///<summary>
		/// Do not handle inactive bank exportations: 0 or 1 (boolean)
		///</summary>
		public int bBankexportEnabled {get; set;}
	}
}
