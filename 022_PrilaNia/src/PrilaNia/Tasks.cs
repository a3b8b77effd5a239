/*
 * Keeps the users of each workgroup's profiles and sites in line with outside group membership,
 * and purges old audit rows. SyncProfileAndSite and UmAuditDelete walk the data-link groups of a
 * remote XDLO session, skip names listed in a bracketed exception string, and work one workgroup
 * at a time. For each workgroup, SyncProfile rebuilds the user list of every non-administrator
 * profile, from CNTSecurityWeb group lookups or from a named profile in another tenant; SyncSite
 * then does the group-based part for sites. Both create missing users as virtual ones and finish
 * with m_CleanVitualUsers. Settings come from the public static fields, and errors are caught and
 * written to the console only when Debug is true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using DORTAREN;
using UMAPILib;

namespace PrilaNia
{

    public class Tasks
    {
        /// <summary>
        /// Service account codes that are never copied into a federated profile. The match is an
        /// exact, case-sensitive array lookup, so a code in another case is not filtered.
        /// </summary>
        private static string[] m_SrvcUser = { "SRVC_XRTCOM", "SRVC_XRTSIGN", "SRVC_SRA", "SRVC_RAPI", "SRVC_P5CWEB", 
                                             "SRVC_P5COM", "SRVC_P5CAUT", "SRVC_XSMONITOR", "SRVC_BCPCOMM", "SRVC_COMSIGNAPI" , 
                                             "SRVC_SXA" , "SRVC_SXT" ,"SRVC_BFL","SRVC_XRTCOMADM","SRVC_XRTSIGNADM","SRVC_XRTSIGNCLI"};
             
        /// <summary>
        /// When false, every caught error and skip notice in this class is silent, because the
        /// catch blocks only log and never rethrow.
        /// </summary>
        public static bool Debug = false;

        /// <summary>
        /// User code that the tasks set on each remote and tenant user object, so work runs under
        /// that account in each workgroup database.
        /// </summary>
        public static string SyncProfileSiteUser = "";
        /// <summary>
        /// Workgroups to skip during profile and site sync, each written as "[name]". A group is
        /// skipped when "[" + name + "]" occurs anywhere in this string, so "[WG1][WG2]" skips WG1
        /// and WG2 but not WG.
        /// </summary>
        public static string SyncProfileSiteException = "";

        /// <summary>
        /// User code set on the remote user whose connection string UmAuditDelete opens for each
        /// workgroup.
        /// </summary>
        public static string UmAuditAsyncUser = "";
        /// <summary>
        /// Workgroups to skip in UmAuditDelete, in the same bracketed form as
        /// SyncProfileSiteException.
        /// </summary>
        public static string UmAuditAsyncException = "";
        /// <summary>
        /// Expects um_user to be loaded for one workgroup, as SyncProfileAndSite does. Profiles
        /// marked for deletion are gathered in vProfiles and removed only after the loop, so the
        /// indexes used by the loop are not shifted while it runs.
        /// </summary>
        public void SyncProfile(UMAPIUser um_user)
        {
            // Holds the wanted user list for the current profile. It is reused across profiles and
            // set back to null after each applied list.
            List<string> UsersGrp = null;
            List<string> vProfiles = new List<string>();

            UMAPIProfiles oRights = new UMAPIProfiles();

            // Workgroup information is copied onto the collection before Open, which is given the
            // workgroup database and user.
            oRights.CopyWorkgroupInfos(um_user);
            oRights.Open(um_user.Database, um_user);
            int l_UserProfileCount = oRights.Count;

            for (int i = 0; i < l_UserProfileCount; i++)
            {
                UMAPIProfile oneRight = (UMAPIProfile)oRights[i];

                // Important pour l'objet une fois crée dans la boucle !!!
                oneRight.CopyWorkgroupInfos(um_user);

                //for profile
                if (oneRight.ProfileType != UmapiEnums.UmapiUserProfileTypeEnum.enumProfileAdministrators)
                {
                    // Normal and deposit profiles take their members from an external group named
                    // by the profile code. All other non-administrator types go through the tenant
                    // copy in the else branch.
                    if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileNormal || oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileDeposit)
                    {
                        // The flag asks GroupUsers for the deposit form of the lookup. The result
                        // is a list of plain user codes.
                        UsersGrp = new CNTSecurityWeb(um_user).GroupUsers(oneRight.Code, oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileDeposit);
                        // A null or empty result only logs here. Further down, either case sends
                        // the profile into the branch that strips all of its users.
                        if (UsersGrp == null || UsersGrp.Count == 0)
                        {
                            if (Debug)
                                Console.WriteLine("SyncProfile -> Retrieving Group Failed for profile {" + oneRight.Code + "} and workgroup {" + um_user.Workgroup + "}");
                        }
                        // SYGES-787 if the profile (deposit/maker) has no more user after syncprofile task - then delete it as well
                        if (UsersGrp != null && UsersGrp.Count == 0)
                        {
                            vProfiles.Add(oneRight.Code);
                        }
                    }
                    else
                    {
                        // Builds a user in the tenant named by FederationTenant, under the sync
                        // account, to read that tenant's profiles.
                        UMAPIUser tempUser = new UMAPIUser();
                        tempUser.Workgroup = oneRight.FederationTenant;
                        tempUser.Code = SyncProfileSiteUser;

                        UMAPIProfiles tempProfiles = new UMAPIProfiles();
                        tempProfiles.CopyWorkgroupInfos(tempUser);
                        tempProfiles.Open(tempUser.Database, tempUser);

                        string l_strUMDB = "";
                        // Oracle providers get a quoted catalog name, others a bracketed name with
                        // dbo. For example, catalog UMDB gives "\"UMDB\"" or "[UMDB].dbo".
                        if (((BaseObject)tempUser).Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                            l_strUMDB = '\"' + tempUser.InitialCatalog + '\"';
                        else
                            l_strUMDB = "[" + tempUser.InitialCatalog + "].dbo";

                        bool l_blnProfileFound = false;
                        for (int k = 0; k < tempProfiles.Count; k++)
                        {
                            UMAPIProfile oneTProfile = (UMAPIProfile)tempProfiles[k];
                            oneTProfile.CopyWorkgroupInfos(tempUser);

                            // Profile codes are matched to FederationSyncProfile without regard to
                            // case.
                            if (String.Compare(oneTProfile.Code, oneRight.FederationSyncProfile, true) == 0)
                            {
                                // Permissions of the tenant profile are copied onto the local
                                // profile before its members are rebuilt.
                                oneRight.CopyPermissionsFromProfile(oneRight.FederationSyncProfile, l_strUMDB);

                                UMAPIUsers srcSycUsers = new UMAPIUsers();
                                srcSycUsers = (UMAPIUsers)oneTProfile.Users;
                                srcSycUsers.CopyWorkgroupInfos(tempUser);

                                UsersGrp = new List<string>();
                                for (int m = 0; m < srcSycUsers.Count; m++)
                                {
                                    UMAPIUser srcSycUser = (UMAPIUser)srcSycUsers[m];
                                    // Each kept user becomes one packed string: tenant,
                                    // underscore, code, then authentication type, description,
                                    // e-mail, security level and language as numbers or text,
                                    // joined by 'µ'. Tenant T1 and user U7 give something like
                                    // "T1_U7µ2µDeskµµ1µEN". Restricted users and service accounts
                                    // are left out.
                                    if (!m_SrvcUser.Contains(srcSycUser.Code) && srcSycUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.enumRestricted)
                                        UsersGrp.Add(String.Format("{0}_{1}µ{2}µ{3}µ{4}µ{5}µ{6}", oneRight.FederationTenant, srcSycUser.Code, ((int)srcSycUser.AuthenticationType).ToString(), srcSycUser.Description, srcSycUser.EMail, ((int)srcSycUser.SecurityLevel).ToString(), srcSycUser.Lang));
                                }

								// Only the first matching tenant profile is used.
								l_blnProfileFound = true;
                                break;
                            }
                        }

                        // SYGES-787 profile not found will be added to delete list
                        if (!l_blnProfileFound)
                        {
                            // Need to delete
                            vProfiles.Add(oneRight.Code);
                        }
                    }

                    // A non-empty list is applied as the full membership: members not in it are
                    // removed, missing ones are added, and federated ones are refreshed.
                    if (UsersGrp != null && UsersGrp.Count != 0)
                    {
                        UMAPIUsers users = (UMAPIUsers)oneRight.Users;
                        // This one instance is refilled for every user added to this profile.
                        UMAPIUser user = new UMAPIUser();


                        users.CopyWorkgroupInfos(um_user);

                        //delete user non covered in UsersGrp
                        int j = 0;
                        // After each removal the scan restarts at index 0, so indexes stay valid
                        // as the collection shrinks. Every remaining entry is checked again.
                        while (users.Count > 0 && j < users.Count)
                        {
                            bool l_UserNotFound = false;
                            UMAPIUser l_UserInProfile = (UMAPIUser)users[j];
                            // Normal and deposit lists hold bare codes and are compared ignoring
                            // case. Packed federation entries are compared on their first 'µ'
                            // field, for example "T1_U7", which is the code the added user
                            // receives.
                            if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileNormal || oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileDeposit) 
                                l_UserNotFound = !UsersGrp.Contains(l_UserInProfile.Code, StringComparer.OrdinalIgnoreCase);
                            else
                                l_UserNotFound = UsersGrp.FindIndex(grpUser => String.Compare(grpUser.Split('µ')[0], l_UserInProfile.Code, true) == 0) == -1;

                            if (l_UserNotFound)
                            {                                
                                users.Remove(j);
                                j = 0;
                            }
                            else
                                j++;
                        }

                        //add or refresh user in UsersGrp
                        foreach (string strUsr in UsersGrp)
                        {
                            // These defaults apply to plain group entries. Only federation entries
                            // overwrite them from the packed string.
                            string m_strCode = "";

                            string m_strDescription = "";
                            string m_strEMail = "";

                            UmapiEnums.UmapiUserAuthenticationType m_enumAuthenticationType = UmapiEnums.UmapiUserAuthenticationType.enumAuthenticationTypeWindows;
                            UmapiEnums.UmapiSecurityLevelEnum m_enumSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.enumSecurityLevelPartial;
                            string m_strLang = "";

                            if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileFederation)
                            {
                                // safer approach to avoid crash on cast
                                string[] UsersGrpInfo = strUsr.Split('µ');
                                // The field order here must match the format used when the list
                                // was built: code, authentication type, description, e-mail,
                                // level, language. A non-numeric type or level makes int.Parse
                                // throw, and SyncProfileAndSite catches that for the whole
                                // workgroup.
                                m_strCode = UsersGrpInfo[0].ToUpper();
                                m_enumAuthenticationType = (UmapiEnums.UmapiUserAuthenticationType)int.Parse(UsersGrpInfo[1]);
                                m_strDescription = UsersGrpInfo[2];
                                m_strEMail = UsersGrpInfo[3];
                                m_enumSecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)int.Parse(UsersGrpInfo[4]);
                                m_strLang = UsersGrpInfo[5];
                            }
                            else
                            {
                                // Codes are stored in upper case, so group member "abc" becomes
                                // user "ABC".
                                m_strCode = strUsr.ToUpper();
                            }

                            //if user not found then add
                            bool l_UserForAdd = true;
                            int l_NumberOfUser = users.Count;

                            // The scan runs backwards and leaves j on the matching index after
                            // break. The federation refresh below reads users[j] through that
                            // value.
                            for (j = l_NumberOfUser - 1; j >= 0; --j)
                            {
                                if (String.Compare(m_strCode, ((UMAPIUser)users[j]).Code, true) == 0)
                                {
                                    l_UserForAdd = false;
                                    break;
                                }
                            }

                            // A new member takes its workgroup information from um_user, the local
                            // workgroup, not from the tenant.
                            if (l_UserForAdd)
                            {
                                user.CopyWorkgroupInfos(um_user);
                                user.Code = m_strCode;

                                //for federation
                                if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileFederation)
                                {
                                    user.AuthenticationType = m_enumAuthenticationType;
                                    user.Description = m_strDescription;
                                    user.EMail = m_strEMail;
                                    user.SecurityLevel = m_enumSecurityLevel;
                                    user.Lang = m_strLang;
                                }
                                else
                                {
                                    // Normal profiles get symmetric authentication and deposit
                                    // profiles get basic. Any other type keeps whatever
                                    // authentication type the reused instance already has.
                                    if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileNormal)
                                    {
                                        user.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.enumAuthenticationTypeSymmetric;
                                    }
                                    else if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileDeposit)
                                    {
                                        user.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.enumAuthenticationTypeBasic;
                                    }
                                    user.SecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.enumSecurityLevelPartial;
                                    user.Lang = UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED;
                                }

                                // Marking the user virtual lets m_CleanVitualUsers delete it once
                                // it belongs to no profile and no site.
                                user.Virtual = true;
                                user.Active = "1";
                                user.AuthenticateX509 = false;
                                user.ValidTillDate = DateTime.MinValue;
                                user.IsDefaultPassword = false;
                                user.TwoFactorAuth = "0";
                                users.Add(user);
                            }
                            else
                                if (oneRight.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileFederation)
                            {
                                //federation profil
                                //verify all attribut of federated user
                                UMAPIUser srcUser = (UMAPIUser)users[j];
                                // Only description, e-mail, security level and language are
                                // compared. A changed authentication type alone does not trigger
                                // Update.
                                if ((srcUser.Description != m_strDescription) || (srcUser.EMail != m_strEMail) || (srcUser.SecurityLevel != m_enumSecurityLevel) || (srcUser.Lang != m_strLang))
                                {
                                    //modif attribut if need
                                    srcUser.CopyWorkgroupInfos(um_user);
                                    srcUser.Description = m_strDescription;
                                    srcUser.EMail = m_strEMail;
                                    srcUser.SecurityLevel = m_enumSecurityLevel;
                                    srcUser.Lang = m_strLang;
                                    srcUser.Update();
                                }
                            }
                        }
                        // Setting the list back to null keeps it from reaching the next profile
                        // when the federation path finds no sync profile and does not reassign it.
                        UsersGrp.Clear();
                        UsersGrp = null;
                    }
                    else
                    {
                        UMAPIUsers users = new UMAPIUsers();

                        users.CopyWorkgroupInfos(um_user);
                        users.Open(um_user.Database, um_user, null);

                        //delet all user
                        UMAPIUsers srcUsers = new UMAPIUsers();
                        // The null-or-empty case strips every member from the profile. Removal
                        // runs from the last index down, so the indexes still to be visited do not
                        // shift.
                        srcUsers = (UMAPIUsers)oneRight.Users;
                        srcUsers.CopyWorkgroupInfos(um_user);

                        for (int k = srcUsers.Count - 1; k >= 0; --k)
                        {
                            srcUsers.Remove(k);
                        }
                    }

                }
            }

            // Profiles are removed by code, once the loop over oRights indexes is done.
            for (int i = 0; i < vProfiles.Count; i++)
                oRights.Remove(vProfiles[i]);

            //clean virtual users
            m_CleanVitualUsers(um_user.ActiveConnection, um_user.Workgroup);

        }

        /// <summary>
        /// Does the group-based sync of SyncProfile for sites of the normal and deposit types.
        /// Unlike profiles, a site whose group lookup is null or empty keeps its users unchanged,
        /// and no site is deleted.
        /// </summary>
        private void SyncSite(UMAPIUser um_user)
        {

            List<string> UsersGrp = null;

            UMAPISites Sites = new UMAPISites();

            Sites.CopyWorkgroupInfos(um_user);
            Sites.Open(um_user.Database, um_user);
            int l_SitesCount = Sites.Count;

            for (int i = 0; i < l_SitesCount; i++)
            {
                UMAPISite oneSite = (UMAPISite)Sites[i];
                oneSite.CopyWorkgroupInfos(um_user);

                if (oneSite.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileDeposit || oneSite.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileNormal)
                {
                    // The flag selects the deposit lookup, as in SyncProfile.
                    UsersGrp = new CNTSecurityWeb(um_user).GroupUsers(oneSite.Code, oneSite.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileDeposit);
                    if (UsersGrp == null || UsersGrp.Count == 0)
                    {
                        if (Debug)
                            Console.WriteLine("SyncSite -> Retrieving Group Failed for Site {" + oneSite.Code + "} and workgroup {" + um_user.Workgroup + "}");
                    }
                    else
                    {
                        UMAPIUsers users = (UMAPIUsers)oneSite.Users;
                        UMAPIUser user = new UMAPIUser();

                        users.CopyWorkgroupInfos(um_user);

                        //delete user non couvert dans UsersGrp
                        int j = 0;
                        // Here a member is kept only if its code matches a group entry exactly,
                        // with case. The add check below ignores case, so a member stored as "ABC"
                        // with group entry "abc" is removed and then added back as "ABC".
                        while (users.Count > 0 && j < users.Count)
                        {
                            if (!UsersGrp.Contains(((UMAPIUser)users[j]).Code))
                            {
                                //delet
                                users.Remove(j);
                                j = 0;
                            }
                            else
                                j++;
                        }

                        // For each group member that has no user in the site, a virtual user is
                        // added, with the code in upper case.
                        foreach (string strUsr in UsersGrp)
                        {
                            //if user not found then add
                            bool l_UserForAdd = true;
                            int l_NumberOfUser = users.Count;
                            // The match ignores case and stops at the first hit.
                            for (j = l_NumberOfUser - 1; j >= 0; --j)
                            {
                                if (String.Compare(strUsr, ((UMAPIUser)users[j]).Code, true) == 0)
                                {
                                    l_UserForAdd = false;
                                    break;
                                }
                            }

                            if (l_UserForAdd)
                            {
                                // The single UMAPIUser made before the loop is refilled for every
                                // addition in this site.
                                string m_strCode = strUsr.ToUpper();

                                user.CopyWorkgroupInfos(um_user);
                                user.Code = m_strCode;

                                //for site user
                                user.Virtual = true;
                                user.Active = "1";
                                user.AuthenticateX509 = false;
                                user.ValidTillDate = DateTime.MinValue;
                                user.SecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.enumSecurityLevelPartial;
                                // Normal sites get symmetric authentication. Every other type
                                // reaching here is a deposit site and gets basic.
                                if (oneSite.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.enumProfileNormal)
                                {
                                    user.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.enumAuthenticationTypeSymmetric;
                                }
                                else
                                {
                                    user.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.enumAuthenticationTypeBasic;
                                }
                                user.IsDefaultPassword = false;
                                user.Lang = UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED;
                                user.TwoFactorAuth = "0";

                                users.Add(user);
                            }
                        }

                    }
                }
            }

            //clean virtual users
            m_CleanVitualUsers(um_user.ActiveConnection, um_user.Workgroup);

        }

        /// <summary>
        /// Deletes audit rows no newer than p_iUmAuditDeleteDays days before now, in every
        /// workgroup not listed in UmAuditAsyncException. A negative value moves the cutoff into
        /// the future.
        /// </summary>
        public void UmAuditDelete(int p_iUmAuditDeleteDays)
        {
            try
            {

                // Opens the remote XDLO session, whose data-link groups define the workgroups.
                // CloseSession is reached only if the loop ends without an escaping exception.
                remoteclient.CDComXDLO oGDLA = new remoteclient.CDComXDLO();
                remoteclient.IXDLOCOM oXDLO = oGDLA.GetRemoteXDLO();
                remoteclient.IDataLinksGroups oGroups = oXDLO.GetDLGroups();
                // The group collection is indexed from 1, so loop index i reads item i + 1.
                for (int l = oGroups.Count, i = 0; i < l; ++i)
                {
                    // Uses a bracketed substring match, as in SyncProfileAndSite.
                    if (UmAuditAsyncException.Contains("[" + oGroups[i + 1].Name + "]"))
                    {
                        if (Debug)
                            Console.WriteLine(oGroups[i + 1].Name + " is contained in the umaudit exception list.");
                    }
                    else
                    {
                        ADODB.Connection oConnection = new ADODB.Connection();
                        ADODB.Command oCommand = new ADODB.Command();
                        UMAPIUser oRemoteUser = new UMAPIUser();
                        object RecordsAffected = Type.Missing;
                        // Holds the value returned by BeginTrans. A non-zero value means a
                        // transaction is open and must be rolled back if a later step fails.
                        int l_intStatus = 0;

                        try
                        {
                            /* Prepare a remote user, from XDLO, in able to get the UM DB. */
                            oRemoteUser.Workgroup = oGroups[i + 1].Name;
							oRemoteUser.Code = UmAuditAsyncUser;

							// The connection string comes from the user object after its workgroup
							// and code are set.
							oConnection.Open(oRemoteUser.ActiveConnection, "", "", -1);
                            oCommand.ActiveConnection = oConnection;

                            // Both deletes run in one transaction, so a workgroup either loses
                            // both sets of rows or neither.
                            l_intStatus = oConnection.BeginTrans();

                            // With 30 days, rows stamped at or before this moment thirty days ago
                            // are removed.
                            DateTime l_datDeleteFrom = DateTime.Now.AddDays(-p_iUmAuditDeleteDays);

                            // Event data is deleted first because its rows point to UM_AUDIT ids
                            // through AUDIT_ID.
                            oCommand.CommandText = "DELETE FROM UM_AUDIT_EVENT_DATA WHERE AUDIT_ID IN (SELECT ID FROM UM_AUDIT WHERE DATETIME <= ?)";

                            oCommand.Parameters.Append(oCommand.CreateParameter("DATETIME", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, l_datDeleteFrom));
                            oCommand.Execute(out RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
							// The command object is reused, so the old parameter is cleared before
							// the next statement binds its own "?".
							for (int j = oCommand.Parameters.Count - 1; j >= 0; --j) //remove the parameters
								oCommand.Parameters.Delete(j);

							oCommand.CommandText = "DELETE FROM UM_AUDIT WHERE DATETIME <= ?";

                            oCommand.Parameters.Append(oCommand.CreateParameter("DATETIME", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, l_datDeleteFrom));
                            oCommand.Execute(out RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
							for (int j = oCommand.Parameters.Count - 1; j >= 0; --j) //remove the parameters
								oCommand.Parameters.Delete(j);

							oConnection.CommitTrans();
                            // Reset after commit, so the catch block does not try to roll back a
                            // finished transaction.
                            l_intStatus = 0;

                            if (Debug)
                                Console.WriteLine("UmAuditDelete for [" + oRemoteUser.Workgroup + "] success.");
                        }
                        catch (Exception ex)
                        {
                            if (Debug)
                                Console.WriteLine("UmAuditDelete error for workgroup {" + oRemoteUser.Workgroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                            // A failure in one workgroup is logged and handled here, and the loop
                            // then goes on to the next group.
                            if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                            {
                                if (l_intStatus != 0)
                                {
                                    oConnection.RollbackTrans();
                                }
                                oConnection.Close();
                            }
                        }
                        finally
                        {
                            // Closes the connection on success, and also if the catch closed
                            // nothing.
                            if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                                oConnection.Close();
                        }
                    }
                } // for

                oXDLO.CloseSession();

            }
            catch (Exception ex)
            {
                // Catches errors outside the per-workgroup block, such as a failure to open the
                // session.
                if (Debug)
                    Console.WriteLine("UmAuditDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

        }

        /// <summary>
        /// Each workgroup is handled on its own. A failure in SyncProfile does not stop SyncSite,
        /// and a failure in one workgroup does not stop the others. The outer catch is reached only
        /// for errors in setup or in CloseSession.
        /// </summary>
        public void SyncProfileAndSite()
        {

            /*
              Iterate each taregt workgroup and create a remote user based on the master user.
              Once the remote user is successfully loaded call SyncProfile and SyncSite
            */

            try
            {

                remoteclient.CDComXDLO oGDLA = new remoteclient.CDComXDLO();
                remoteclient.IXDLOCOM oXDLO = oGDLA.GetRemoteXDLO();
                remoteclient.IDataLinksGroups oGroups = oXDLO.GetDLGroups();
                // Groups are read from index 1, as in UmAuditDelete.
                for (int l = oGroups.Count, i = 0; i < l; ++i)
                {
                    if (SyncProfileSiteException.Contains("[" + oGroups[i + 1].Name + "]"))
                    {
                        if (Debug)
                            Console.WriteLine(oGroups[i + 1].Name + " is contained in the exception list.");
                    }
                    else
                    {
                        UMAPIUser oRemoteUser = new UMAPIUser();
                        /* Prepare a remote user, from XDLO, in able to get the UM DB. */
                        oRemoteUser.Workgroup = oGroups[i + 1].Name;
						oRemoteUser.Code = SyncProfileSiteUser;

						UMAPIUsers oTUsers = new UMAPIUsers();
                        oTUsers.CopyWorkgroupInfos(oRemoteUser);
                        // Loads SyncProfileSiteUser from the workgroup database so later calls act
                        // with that user's connection. If that user is missing, indexing [0]
                        // throws, and only this workgroup is skipped.
                        try
                        {
                            oTUsers.OpenSingleUser(oRemoteUser.Database, oRemoteUser, SyncProfileSiteUser);
                            // Replaces the placeholder with the loaded record, so SyncProfile and
                            // SyncSite see the stored attributes of the sync account.
                            oRemoteUser = (UMAPIUser)oTUsers[0];
                        }
                        catch (Exception ex)
                        {
                            if (Debug)
                                Console.WriteLine("SyncProfileAndSite load user error for workgroup {" + oRemoteUser.Workgroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                            continue;
                        }
                        // Copies the collection's workgroup details back onto the loaded user
                        // before it is passed on.
                        oRemoteUser.CopyWorkgroupInfos(oTUsers);

                        try
                        {
                            SyncProfile(oRemoteUser);
                        }
                        catch (Exception ex)
                        {
                            if (Debug)
                                Console.WriteLine("SyncProfile error for workgroup {" + oRemoteUser.Workgroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                        }

                        try
                        {
                            SyncSite(oRemoteUser);
                        }
                        catch (Exception ex)
                        {
                            if (Debug)
                                Console.WriteLine("SyncSite error for workgroup {" + oRemoteUser.Workgroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                        }

                    }
                } // for

                // Reached only when the loop ends without an exception escaping.
                oXDLO.CloseSession();

            }
            catch (Exception ex)
            {
                if (Debug)
                    Console.WriteLine("SyncProfileAndSite error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

        }

        /// <summary>
        /// Deletes virtual users of the given database that appear in neither UM_USER_PROFILES nor
        /// UM_USER_SITES. Errors are only logged, so a failed cleanup never stops the sync that
        /// called it.
        /// </summary>
        private void m_CleanVitualUsers(string p_strConnStr, string p_strWrokGroup)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            object RecordsAffected = Type.Missing;
            try
            {
                oConnection.Open(p_strConnStr, "", "", -1);
                oCommand.ActiveConnection = oConnection;

                // Only rows with VIRTUAL = 1 are removed, which covers the users created by the
                // two sync methods.
                oCommand.CommandText = "DELETE FROM UM_USERS WHERE VIRTUAL = 1 AND USER_CODE NOT IN (SELECT USER_CODE FROM UM_USER_PROFILES) AND USER_CODE NOT IN (SELECT USER_CODE FROM UM_USER_SITES)";
                oCommand.Execute(out RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                // When at least one row was deleted, the cached users entry for this workgroup in
                // Rights.CacheInfos.hashUsers is dropped.
                if ((int)RecordsAffected > 0 && Rights.CacheInfos.hashUsers.ContainsKey(p_strWrokGroup))
                    Rights.CacheInfos.hashUsers.Remove(p_strWrokGroup);
            }
            catch (Exception oErr)
            {
                if (Debug)
                    Console.WriteLine("m_CleanVitualUsers error : HResult = [" + oErr.HResult.ToString() + "] ,Message = [" + oErr.Message + "], StackTrace = [" + oErr.StackTrace + "]");
            }
            finally
            {
                // Closes the connection both on success and after a caught error.
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConnection.Close();
            }
        }

    }

}
