namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data attribut elmnt sec
    /// </summary>
    public class DataParamsUpdateActivation : IDataParamsUpdateActivation
    {
        #region IDataParamsUpdateActivation

        /// <summary>
        /// Identifies the number of inactive days allowed per user
        /// </summary>
        public int iInactiveUsers { get; set; }

        /// <summary>
        /// Identifies the number of inactive days allowed per site
        /// </summary>
        public int iInactiveSites { get; set; }

        /// <summary>
        /// Identifies the number of inactive days allowed per profile
        /// </summary>
        public int iInactiveProfiles { get; set; }

        /// <summary>
        /// Identifies the number of inactive days allowed in bankexport mode
        /// </summary>
        public int iInactiveBankexport { get; set; }

        /// <summary>
        /// Identifies the number of inactive days allowed in bankreport mode
        /// </summary>
        public int iInactiveBankreport { get; set; }

        /// <summary>
        /// 1 if bUsersEnabled enabled
        /// </summary>
        public int bUsersEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bSitesEnabled enabled
        /// </summary>
        public int bSitesEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bProfilesEnabled enabled
        /// </summary>
        public int bProfilesEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesUsersEnabled enabled
        /// </summary>
        public int bFourEyesUsersEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesSitesEnabled enabled
        /// </summary>
        public int bFourEyesSitesEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesProfilesEnabled enabled
        /// </summary>
        public int bFourEyesProfilesEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesParamsEnabled enabled
        /// </summary>
        public int bFourEyesParamsEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesConceptionEnabled enabled
        /// </summary>
        public int bFourEyesConceptionEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesCorrespondancesEnabled enabled
        /// </summary>
        public int bFourEyesCorrespondancesEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesThdpartlistEnabled enabled
        /// </summary>
        public int bFourEyesThdpartlistEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesBankreportEnabled enabled
        /// </summary>
        public int bFourEyesBankreportEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bFourEyesBankexportEnabled enabled
        /// </summary>
        public int bFourEyesBankexportEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bBankreportEnabled enabled
        /// </summary>
        public int bBankreportEnabled { get; set; } = -1;

        /// <summary>
        /// 1 if bBankexportEnabled enabled
        /// </summary>
        public int bBankexportEnabled { get; set; } = -1;

        #endregion IDataParamsUpdateActivation
    }
}
