// Stand-in for UMAPIProfile(s) and UMAPISite(s) of the UMAPILib COM library: profiles (UM_PROFILES,
// with their rights in UM_PROFILE_RIGHTS and their data restrictions in UM_PROFILES_<TYPE>) and
// sites (UM_SITES), each with its members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UMAPILib
{
    public class UMAPIProfile : BaseObject
    {
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        public UmapiEnums.UmapiUserProfileTypeEnum ProfileType { get; set; }
        public string Active { get; set; } = "1";
        public string DefaultLang { get; set; } = "09";
        public UmapiEnums.UmapiSecurityLevelEnum DefaultSecurityLevel { get; set; } = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUser;
        public string FederationServer { get; set; } = "";
        public string FederationTenant { get; set; } = "";
        public string FederationSyncProfile { get; set; } = "";
        public string LastActionUser { get; set; } = "";
        /// <summary>Grant status kept with the profile (UM_PROFILES.GRANT_STATUS).</summary>
        public UmapiEnums.UmapiPermissionStatusEnum GrantStatusC { get; set; } = UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied;

        private UMAPIUsers m_oUsers;
        private Dictionary<int, UmapiEnums.UmapiPermissionStatusEnum> m_dicRights;

        /// <summary>User acting on the profile.</summary>
        public UMAPIUser User
        {
            set { m_oActingUser = value; }
        }

        /// <summary>Members of the profile.</summary>
        public UMAPIUsers Users
        {
            get
            {
                if (m_oUsers == null)
                {
                    m_oUsers = new UMAPIUsers();
                    m_oUsers.CopyWorkgroupInfos(this);
                    m_oUsers.OpenMembers("UM_USER_PROFILES", "PROFILE_CODE", Code);
                }
                return m_oUsers;
            }
        }

        /// <summary>The functions of the workgroup as a tree, each with this profile's status.</summary>
        public UMAPIPermissions Permissions
        {
            get { return UMAPIPermissions.Tree(this, RightsMap()); }
        }

        /// <summary>Forgets the rights read so far: the next call reads them again.</summary>
        public void RazRightsMap()
        {
            m_dicRights = null;
        }

        /// <summary>The profile's permission for one function.</summary>
        public UMAPIPermission RigthGetItem(UMAPIFunction p_oFunction)
        {
            UMAPIPermission l_oPermission = new UMAPIPermission();
            l_oPermission.m_FunctionCode = p_oFunction.Code;
            UmapiEnums.UmapiPermissionStatusEnum l_eStatus;
            l_oPermission.Status = RightsMap().TryGetValue(p_oFunction.Code, out l_eStatus) ? l_eStatus : UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied;
            return l_oPermission;
        }

        internal Dictionary<int, UmapiEnums.UmapiPermissionStatusEnum> RightsMap()
        {
            if (m_dicRights == null)
            {
                m_dicRights = new Dictionary<int, UmapiEnums.UmapiPermissionStatusEnum>();
                foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection, "SELECT FUNCTION_CODE, STATUS FROM UM_PROFILE_RIGHTS WHERE PROFILE_CODE = ?", Code))
                    m_dicRights[UmDb.Int(l_oRow, "FUNCTION_CODE")] = (UmapiEnums.UmapiPermissionStatusEnum)UmDb.Int(l_oRow, "STATUS");
            }
            return m_dicRights;
        }

        /// <summary>Sets the profile's status for a function.</summary>
        public void Grant(int p_iFunctionCode, UmapiEnums.UmapiPermissionStatusEnum p_eStatus)
        {
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_PROFILE_RIGHTS WHERE PROFILE_CODE = ? AND FUNCTION_CODE = ?", Code, p_iFunctionCode);
            UmDb.Exec(ActiveConnection, "INSERT INTO UM_PROFILE_RIGHTS (PROFILE_CODE, FUNCTION_CODE, STATUS) VALUES (?, ?, ?)", Code, p_iFunctionCode, (int)p_eStatus);
            if (m_dicRights != null) m_dicRights[p_iFunctionCode] = p_eStatus;
            UmDb.BumpDataVersion(ActiveConnection);
        }

        /// <summary>
        /// Replaces the profile's rights by those of another profile, read from the UM tables of the
        /// database the prefix names ("CATALOG" or [CATALOG].dbo; empty: this workgroup's database).
        /// </summary>
        public void CopyPermissionsFromProfile(string p_strProfile, string p_strDatabase)
        {
            string l_strCatalog = (p_strDatabase ?? "").Replace(".dbo", "").Trim('"', '[', ']', ' ');
            string l_strTable = string.IsNullOrEmpty(l_strCatalog) ? "UM_PROFILE_RIGHTS" : "`" + l_strCatalog.Replace("`", "") + "`.UM_PROFILE_RIGHTS";
            List<Dictionary<string, object>> l_lst = UmDb.Query(ActiveConnection, "SELECT FUNCTION_CODE, STATUS FROM " + l_strTable + " WHERE PROFILE_CODE = ?", p_strProfile);
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_PROFILE_RIGHTS WHERE PROFILE_CODE = ?", Code);
            foreach (Dictionary<string, object> l_oRow in l_lst)
                UmDb.Exec(ActiveConnection, "INSERT INTO UM_PROFILE_RIGHTS (PROFILE_CODE, FUNCTION_CODE, STATUS) VALUES (?, ?, ?)", Code, UmDb.Int(l_oRow, "FUNCTION_CODE"), UmDb.Int(l_oRow, "STATUS"));
            m_dicRights = null;
            UmDb.BumpDataVersion(ActiveConnection);
        }

        internal void Load(Dictionary<string, object> p_oRow)
        {
            Code = UmDb.Str(p_oRow, "PROFILE_CODE");
            Description = UmDb.Str(p_oRow, "DESCRIPTION");
            ProfileType = (UmapiEnums.UmapiUserProfileTypeEnum)UmDb.Int(p_oRow, "PROFILE_TYPE");
            Active = UmDb.Str(p_oRow, "ACTIVE");
            DefaultLang = UmDb.Str(p_oRow, "DEFAULT_LANG");
            DefaultSecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)UmDb.Int(p_oRow, "DEFAULT_SECURITY_LEVEL");
            FederationServer = UmDb.Str(p_oRow, "FEDERATION_SERVER");
            FederationTenant = UmDb.Str(p_oRow, "FEDERATION_TENANT");
            FederationSyncProfile = UmDb.Str(p_oRow, "FEDERATION_SYNC_PROFILE");
            LastActionUser = UmDb.Str(p_oRow, "LAST_ACTION_USER");
            GrantStatusC = (UmapiEnums.UmapiPermissionStatusEnum)UmDb.Int(p_oRow, "GRANT_STATUS");
            m_oUsers = null;
            m_dicRights = null;
        }

        internal void Insert()
        {
            if (Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_PROFILES WHERE PROFILE_CODE = ?", Code)) > 0)
                throw new UMAPIException(string.Format("The profile '{0}' already exists.", Code));
            UmDb.Exec(ActiveConnection,
                "INSERT INTO UM_PROFILES (PROFILE_CODE, DESCRIPTION, PROFILE_TYPE, ACTIVE, DEFAULT_LANG, DEFAULT_SECURITY_LEVEL, FEDERATION_SERVER, FEDERATION_TENANT, FEDERATION_SYNC_PROFILE, LAST_ACTION_USER, GRANT_STATUS) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                Code, Description ?? "", (int)ProfileType, Active ?? "1", DefaultLang ?? "", (int)DefaultSecurityLevel, FederationServer ?? "", FederationTenant ?? "", FederationSyncProfile ?? "",
                string.IsNullOrEmpty(LastActionUser) ? ActingUserCode : LastActionUser, (int)GrantStatusC);
            UmDb.BumpDataVersion(ActiveConnection);
        }

        /// <summary>Writes the profile's properties to UM_PROFILES.</summary>
        public void Update()
        {
            UmDb.Exec(ActiveConnection,
                "UPDATE UM_PROFILES SET DESCRIPTION = ?, PROFILE_TYPE = ?, ACTIVE = ?, DEFAULT_LANG = ?, DEFAULT_SECURITY_LEVEL = ?, FEDERATION_SERVER = ?, FEDERATION_TENANT = ?, FEDERATION_SYNC_PROFILE = ?, LAST_ACTION_USER = ?, GRANT_STATUS = ? WHERE PROFILE_CODE = ?",
                Description ?? "", (int)ProfileType, Active ?? "1", DefaultLang ?? "", (int)DefaultSecurityLevel, FederationServer ?? "", FederationTenant ?? "", FederationSyncProfile ?? "", LastActionUser ?? "", (int)GrantStatusC, Code);
            UmDb.BumpDataVersion(ActiveConnection);
        }

        #region Data restrictions (values of a type the profile's users may not see)

        public class sqlparams
        {
            public string profile;
            public string type;
            public string account;
            public string bank;
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public bool bGetCount;
            public bool bGetSelectedData;
        }

        public class Data
        {
            public List<string> values;
        }

        private static string DataTable(string p_strType, out string p_strColumn)
        {
            switch ((p_strType ?? "").ToUpperInvariant())
            {
                case "ACCOUNT": p_strColumn = "COMPTE"; return "UM_PROFILES_ACCOUNT";
                case "BANK": p_strColumn = "VPNAME"; return "UM_PROFILES_BANK";
                case "ENTITY": p_strColumn = "VPNAME"; return "UM_PROFILES_ENTITY";
                case "ORIGIN": p_strColumn = "VPNAME"; return "UM_PROFILES_ORIGIN";
                case "CURRENCY": p_strColumn = "VPNAME"; return "UM_PROFILES_CURRENCY";
            }
            throw new UMAPIException(string.Format("Unknown data type '{0}'.", p_strType));
        }

        /// <summary>
        /// Values of the type known in the workgroup's restriction table (one page, sorted), their
        /// count, and the values this profile is denied.
        /// </summary>
        public void GetData(sqlparams p_oParams, ref List<Data> p_lstData, ref List<string> p_lstSelected, ref int p_iTotal)
        {
            string l_strColumn;
            string l_strTable = DataTable(p_oParams.type, out l_strColumn);
            string l_strFilter = p_oParams.type.ToUpperInvariant() == "ACCOUNT" ? p_oParams.account : p_oParams.type.ToUpperInvariant() == "BANK" ? p_oParams.bank : null;
            List<string> l_lstValues = UmDb.Query(ActiveConnection, "SELECT DISTINCT " + l_strColumn + " AS V FROM " + l_strTable)
                .Select(r => UmDb.Str(r, "V")).Where(v => string.IsNullOrEmpty(l_strFilter) || v.IndexOf(l_strFilter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            l_lstValues.Sort(StringComparer.OrdinalIgnoreCase);
            if (string.Equals(p_oParams.sortOrder, "DESC", StringComparison.OrdinalIgnoreCase)) l_lstValues.Reverse();
            if (p_oParams.bGetCount) p_iTotal = l_lstValues.Count;
            int l_iSize = p_oParams.pageSize > 0 ? p_oParams.pageSize : l_lstValues.Count;
            foreach (string l_strValue in l_lstValues.Skip(Math.Max(0, p_oParams.currentPage - 1) * l_iSize).Take(l_iSize))
                p_lstData.Add(new Data { values = new List<string> { l_strValue } });
            if (p_oParams.bGetSelectedData)
                foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection, "SELECT " + l_strColumn + " AS V FROM " + l_strTable + " WHERE PROFILE_CODE = ? ORDER BY 1", p_oParams.profile))
                    p_lstSelected.Add(UmDb.Str(l_oRow, "V"));
        }

        /// <summary>Replaces the values of the type the profile is denied.</summary>
        public void UpdateData(string p_strProfile, string p_strType, string[] p_arrDisallowed)
        {
            string l_strColumn;
            string l_strTable = DataTable(p_strType, out l_strColumn);
            UmDb.Exec(ActiveConnection, "DELETE FROM " + l_strTable + " WHERE PROFILE_CODE = ?", p_strProfile);
            foreach (string l_strValue in (p_arrDisallowed ?? new string[0]).Distinct())
                UmDb.Exec(ActiveConnection, "INSERT INTO " + l_strTable + " (PROFILE_CODE, " + l_strColumn + ") VALUES (?, ?)", p_strProfile, l_strValue);
        }

        #endregion
    }

    public class UMAPIProfiles : UMAPICollection<UMAPIProfile>
    {
        private UMAPIUser m_oOwner;

        internal override string CodeOf(UMAPIProfile p_oItem)
        {
            return p_oItem.Code;
        }

        /// <summary>Reads the profiles of the workgroup.</summary>
        public void Open(UMAPIDatabase p_oDatabase, UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
            m_oOwner = null;
            Fill(UmDb.Query(ActiveConnection, "SELECT * FROM UM_PROFILES ORDER BY PROFILE_CODE"));
        }

        internal void OpenOfUser(UMAPIUser p_oUser)
        {
            m_oOwner = p_oUser;
            Fill(UmDb.Query(ActiveConnection, "SELECT P.* FROM UM_PROFILES P, UM_USER_PROFILES U WHERE P.PROFILE_CODE = U.PROFILE_CODE AND U.USER_CODE = ? ORDER BY P.PROFILE_CODE", p_oUser.Code));
        }

        private void Fill(List<Dictionary<string, object>> p_lst)
        {
            m_lstItems.Clear();
            foreach (Dictionary<string, object> l_oRow in p_lst)
            {
                UMAPIProfile l_oProfile = new UMAPIProfile();
                l_oProfile.Load(l_oRow);
                Adopt(l_oProfile);
            }
        }

        /// <summary>Creates the profile in the workgroup, or, for a user's profiles, makes the user a member.</summary>
        public void Add(UMAPIProfile p_oProfile)
        {
            if (string.IsNullOrEmpty(p_oProfile.Workgroup)) p_oProfile.CopyWorkgroupInfos(this);
            if (m_oOwner == null)
                p_oProfile.Insert();
            else
                p_oProfile.Users.Add(m_oOwner);
            m_lstItems.Add(p_oProfile);
        }

        /// <summary>Deletes the profile (its rights, restrictions and memberships), or, for a user's profiles, the membership.</summary>
        public void Remove(object p_oKey)
        {
            int l_iIndex = IndexOf(p_oKey);
            string l_strCode = m_lstItems[l_iIndex].Code;
            if (m_oOwner == null)
            {
                foreach (string l_strTable in new[] { "UM_USER_PROFILES", "UM_PROFILE_RIGHTS", "UM_PROFILES_ACCOUNT", "UM_PROFILES_BANK", "UM_PROFILES_ENTITY", "UM_PROFILES_ORIGIN", "UM_PROFILES_CURRENCY", "UM_PROFILES" })
                    UmDb.Exec(ActiveConnection, "DELETE FROM " + l_strTable + " WHERE PROFILE_CODE = ?", l_strCode);
            }
            else
            {
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_USER_PROFILES WHERE PROFILE_CODE = ? AND USER_CODE = ?", l_strCode, m_oOwner.Code);
            }
            m_lstItems.RemoveAt(l_iIndex);
            UmDb.BumpDataVersion(ActiveConnection);
        }

        public int CountInactive(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
            return Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_PROFILES WHERE ACTIVE <> '1'"));
        }
    }

    public class UMAPISite : BaseObject
    {
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        public UmapiEnums.UmapiUserProfileTypeEnum ProfileType { get; set; }
        public string Active { get; set; } = "1";
        public string LastActionUser { get; set; } = "";
        public UmapiEnums.UmapiPermissionStatusEnum GrantStatusC { get; set; } = UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied;

        private UMAPIUsers m_oUsers;

        /// <summary>Members of the site.</summary>
        public UMAPIUsers Users
        {
            get
            {
                if (m_oUsers == null)
                {
                    m_oUsers = new UMAPIUsers();
                    m_oUsers.CopyWorkgroupInfos(this);
                    m_oUsers.OpenMembers("UM_USER_SITES", "SITE_CODE", Code);
                }
                return m_oUsers;
            }
        }

        internal void Load(Dictionary<string, object> p_oRow)
        {
            Code = UmDb.Str(p_oRow, "SITE_CODE");
            Description = UmDb.Str(p_oRow, "DESCRIPTION");
            ProfileType = (UmapiEnums.UmapiUserProfileTypeEnum)UmDb.Int(p_oRow, "PROFILE_TYPE");
            Active = UmDb.Str(p_oRow, "ACTIVE");
            LastActionUser = UmDb.Str(p_oRow, "LAST_ACTION_USER");
            GrantStatusC = (UmapiEnums.UmapiPermissionStatusEnum)UmDb.Int(p_oRow, "GRANT_STATUS");
            m_oUsers = null;
        }

        internal void Insert()
        {
            if (Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_SITES WHERE SITE_CODE = ?", Code)) > 0)
                throw new UMAPIException(string.Format("The site '{0}' already exists.", Code));
            UmDb.Exec(ActiveConnection, "INSERT INTO UM_SITES (SITE_CODE, DESCRIPTION, PROFILE_TYPE, ACTIVE, LAST_ACTION_USER, GRANT_STATUS) VALUES (?, ?, ?, ?, ?, ?)",
                Code, Description ?? "", (int)ProfileType, Active ?? "1", string.IsNullOrEmpty(LastActionUser) ? ActingUserCode : LastActionUser, (int)GrantStatusC);
            UmDb.BumpDataVersion(ActiveConnection);
        }

        /// <summary>Writes the site's properties to UM_SITES.</summary>
        public void Update()
        {
            UmDb.Exec(ActiveConnection, "UPDATE UM_SITES SET DESCRIPTION = ?, PROFILE_TYPE = ?, ACTIVE = ?, LAST_ACTION_USER = ?, GRANT_STATUS = ? WHERE SITE_CODE = ?",
                Description ?? "", (int)ProfileType, Active ?? "1", LastActionUser ?? "", (int)GrantStatusC, Code);
            UmDb.BumpDataVersion(ActiveConnection);
        }
    }

    public class UMAPISites : UMAPICollection<UMAPISite>
    {
        private UMAPIUser m_oOwner;

        internal override string CodeOf(UMAPISite p_oItem)
        {
            return p_oItem.Code;
        }

        /// <summary>Reads the sites of the workgroup.</summary>
        public void Open(UMAPIDatabase p_oDatabase, UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
            m_oOwner = null;
            Fill(UmDb.Query(ActiveConnection, "SELECT * FROM UM_SITES ORDER BY SITE_CODE"));
        }

        internal void OpenOfUser(UMAPIUser p_oUser)
        {
            m_oOwner = p_oUser;
            Fill(UmDb.Query(ActiveConnection, "SELECT S.* FROM UM_SITES S, UM_USER_SITES U WHERE S.SITE_CODE = U.SITE_CODE AND U.USER_CODE = ? ORDER BY S.SITE_CODE", p_oUser.Code));
        }

        private void Fill(List<Dictionary<string, object>> p_lst)
        {
            m_lstItems.Clear();
            foreach (Dictionary<string, object> l_oRow in p_lst)
            {
                UMAPISite l_oSite = new UMAPISite();
                l_oSite.Load(l_oRow);
                Adopt(l_oSite);
            }
        }

        /// <summary>Creates the site in the workgroup, or, for a user's sites, makes the user a member.</summary>
        public void Add(UMAPISite p_oSite)
        {
            if (string.IsNullOrEmpty(p_oSite.Workgroup)) p_oSite.CopyWorkgroupInfos(this);
            if (m_oOwner == null)
                p_oSite.Insert();
            else
                p_oSite.Users.Add(m_oOwner);
            m_lstItems.Add(p_oSite);
        }

        /// <summary>Deletes the site and its memberships, or, for a user's sites, the membership.</summary>
        public void Remove(object p_oKey)
        {
            int l_iIndex = IndexOf(p_oKey);
            string l_strCode = m_lstItems[l_iIndex].Code;
            if (m_oOwner == null)
            {
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_USER_SITES WHERE SITE_CODE = ?", l_strCode);
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_SITES WHERE SITE_CODE = ?", l_strCode);
            }
            else
            {
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_USER_SITES WHERE SITE_CODE = ? AND USER_CODE = ?", l_strCode, m_oOwner.Code);
            }
            m_lstItems.RemoveAt(l_iIndex);
            UmDb.BumpDataVersion(ActiveConnection);
        }

        public int CountInactive(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
            return Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_SITES WHERE ACTIVE <> '1'"));
        }
    }
}
