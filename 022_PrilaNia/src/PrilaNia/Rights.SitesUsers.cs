/*
 * Implements the site and user operations of the Rights service on top of the UMAPILib objects. It
 * can read one site, change a site's description and member list, switch a batch of sites on or
 * off, list users through a per-workgroup cache, and delete users. Every public method creates its
 * reply and error object first, then checks that the logged user is a supervisor and holds the
 * required function right. Only after both checks does it open the sites or users collection of
 * the logged user's database. Writing methods record refusals, failures and successes in the
 * logged user's system audit, and can refuse to act on an item whose last action user is the
 * current web user. Exceptions are caught and returned as the reply's error number and message
 * instead of being thrown.
 */
namespace PrilaNia
{
  using System;
  using System.Collections.Generic;
  using System.Web;
  using System.Web.Security;
  using System.Xml.Schema;
  using System.Text;
  using System.ServiceModel;
  using System.ServiceModel.Activation;
  using System.ServiceModel.Web;
  using DevTrends.WCFDataAnnotations;
  using System.ComponentModel.DataAnnotations;
  using UMAPILib;
  using System.Globalization;
  using System.Security.Principal;
  using SwaggerWcf.Attributes;
  using UmapiSecurityLevelEnum = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum;
  using UmapiFunctionsEnum = UMAPILib.UmapiEnums.UmapiFunctionsEnum;
  using UmapiUserProfileTypeEnum = UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum;

  public partial class Rights : IRights
  {
    // Data version of the cached user list, kept per web workgroup.
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, object> s_userListDataVersions = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();

    /// <summary>
    /// Finds the first site whose code matches the request without regard to case, and copies its
    /// code, description, profile type, active flag and last action user into the reply. For
    /// classic-profile sites it also adds the member user codes. If no site matches, the method
    /// fills nothing and sets no error of its own.
    /// </summary>
    [SwaggerWcfTag("Rights - Site")]
    public EditSiteRep SiteEdit(EditSiteReq p_oDataReq)
    {
      UMAPILib.UMAPISites um_Sites;
      UMAPILib.UMAPISite um_Site;
      int ctr, i;

      if (Debug) Console.WriteLine("SiteEdit method has been called");

      EditSiteRep ret = new EditSiteRep();
      ret.error = new Erreur();

      try
      {
        // The level check runs before the right check, so a caller who is not a supervisor gets
        // the level error even when it holds the edit right.
        if (this.m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umSecurityLevelSupervisor)
        {
          ret.error.number = Rights._RIGHT_LEVEL_;
          ret.error.description = Rights._LEVEL_ERROR_MSG_;
          return ret;
        }
        if (!this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_SITES_EDIT_))
        {
          ret.error.number = Rights._RIGHT_SITES_EDIT_;
          ret.error.description = Rights._PERMISSION_ERROR_MSG_;
          return ret;
        }

        um_Sites = new UMAPISites();
        // The collection takes the logged user's workgroup details before Open is called with that
        // user's database; each site read from it gets the same details before use.
        um_Sites.CopyWorkgroupInfos(this.m_oLoggedUser);
        um_Sites.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);

        // This is a linear scan, and the case-insensitive compare treats "site1" and "SITE1" as
        // equal. The break below stops the loop at the first match.
        for (ctr = 0; ctr < um_Sites.Count; ctr++)
        {
          um_Site = (UMAPILib.UMAPISite)um_Sites[ctr];
          um_Site.CopyWorkgroupInfos(this.m_oLoggedUser);

          if (String.Compare(um_Site.Code, p_oDataReq.code, true) == 0)
          {
            ret.code = um_Site.Code;
            ret.desc = um_Site.Description;
            // The profile type is sent as the enum's integer value written as text.
            ret.type = ((int)(um_Site.ProfileType)).ToString();
            // Active is a string flag: only exactly "1" counts as active, and any other value
            // gives false.
            ret.active = (um_Site.Active == "1");
            ret.lastactionuser = um_Site.LastActionUser;

            // Users list
            if (um_Site.ProfileType == UmapiUserProfileTypeEnum.umUserProfileTypeClassic)
            {
              UMAPIUsers um_Users = new UMAPIUsers();
              um_Users = (UMAPIUsers)um_Site.Users;
              um_Users.CopyWorkgroupInfos(this.m_oLoggedUser);

              for (i = 0; i < um_Users.Count; i++)
              {
                User tmp_user = new User();
                tmp_user.name = ((UMAPIUser)um_Users[i]).Code;

                // The list is created on the first member, so users stays null for a classic site
                // with no members and for sites of any other profile type.
                if (ret.users == null)
                  ret.users = new List<User>();

                ret.users.Add(tmp_user);
              }
            }
            break;
          }
        }
      }
      catch (Exception e)
      {
        // Errors come back in the reply, not as an exception. The stack trace is written only in
        // debug mode.
        ret.error.number = e.HResult;
        ret.error.description = e.Message;
        if (Debug) Console.WriteLine("SiteEdit error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
        return ret;
      }
      return ret;
    }


    /// <summary>
    /// Changes the site whose code matches without regard to case, saves it with Update and writes
    /// an info audit entry. The audit text is built with the requested code before any check, so
    /// every refusal and error entry names the site. If no site matches, nothing is saved, nothing
    /// is audited and no error is set.
    /// </summary>
    [SwaggerWcfTag("Rights - Site")]
    public UpdateSiteRep SiteUpdate(UpdateSiteReq p_oDataReq)
    {
      UMAPILib.UMAPISites um_Sites;
      UMAPILib.UMAPISite um_Site;
      int i;
      bool four_eyes;
      PasswordPolicyWeb m_oPasswordPolicyWeb;

      if (Debug) Console.WriteLine("SiteUpdate method has been called");
      // The action text comes from the resources in the audit language, followed by the requested
      // code in quotes.
      string auditMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIUpdateSite", m_iAuditLang), p_oDataReq.code);

      UpdateSiteRep ret = new UpdateSiteRep();
      ret.error = new Erreur();

      try
      {
        if (this.m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umSecurityLevelSupervisor)
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _LEVEL_ERROR_MSG_));
          ret.error.number = Rights._RIGHT_LEVEL_;
          ret.error.description = Rights._LEVEL_ERROR_MSG_;
          return ret;
        }
        if (!this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_SITES_UPDATE_))
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _PERMISSION_ERROR_MSG_));
          ret.error.number = Rights._RIGHT_SITES_UPDATE_;
          ret.error.description = Rights._PERMISSION_ERROR_MSG_;
          return ret;
        }

        um_Sites = new UMAPISites();
        um_Sites.CopyWorkgroupInfos(this.m_oLoggedUser);
        um_Sites.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);

        m_oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
        // The four-eyes setting is read once from the password policy, before the search starts.
        four_eyes = m_oPasswordPolicyWeb.FourEyesSites;

        for (i = 0; i < um_Sites.Count; i++)
        {
          um_Site = (UMAPILib.UMAPISite)um_Sites[i];
          um_Site.CopyWorkgroupInfos(this.m_oLoggedUser);

          if (String.Compare(um_Site.Code, p_oDataReq.code, true) == 0)
          {
            if (four_eyes)
            {
              // With four-eyes on, the user who made the last change to a site cannot make the
              // next one. The refusal is audited and returned before anything is changed.
              if (um_Site.LastActionUser == this.m_strWebUser)
              {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _4EYES_ERROR_MSG_));
                ret.error.number = Rights._4EYES_ERROR_;
                ret.error.description = Rights._4EYES_ERROR_MSG_;
                return ret;
              }
            }
            // A null description keeps the current one, but an empty string replaces it.
            if (p_oDataReq.desc != null)
            {
              um_Site.Description = p_oDataReq.desc;
            }
            // The caller is recorded as last action user on every update; later four-eyes checks
            // compare against this value.
            um_Site.LastActionUser = this.m_strWebUser;
            // Users list
            if ((int)um_Site.ProfileType == (int)UmapiUserProfileTypeEnum.umUserProfileTypeClassic && p_oDataReq.users != null)
            {
              // This branch runs only for classic sites whose request carries a users list. A null
              // list leaves membership as it is, while an empty list removes all members, because
              // the removal loop runs and the add loop does nothing.
              UMAPIUsers um_Users = new UMAPIUsers();
              um_Users = (UMAPIUsers)um_Site.Users;
              um_Users.CopyWorkgroupInfos(this.m_oLoggedUser);

              // Remove all users in the site
              while (um_Users.Count > 0)
              {
                // Removing position 0 over and over only ends if Count falls after each Remove.
                um_Users.Remove(0);
              }

              // restore the new list
              UMAPIUser tmp_user = new UMAPIUser();
              tmp_user.CopyWorkgroupInfos(this.m_oLoggedUser);
              // One UMAPIUser object is reused for every requested name: its workgroup details are
              // set again and its Code is replaced before each Add.
              for (int j = 0; j < p_oDataReq.users.Count; j++)
              {
                tmp_user.CopyWorkgroupInfos(this.m_oLoggedUser);
                tmp_user.Code = p_oDataReq.users[j].name;
                um_Users.Add(tmp_user);
              }
            }
            // The success audit is written only after Update returns. If Update throws, the catch
            // below writes an error entry instead.
            um_Site.Update();
            m_oLoggedUser.SystemAudit.AddSystemInfoLog(auditMsg);
            break;
          }
        }
      }
      catch (Exception e)
      {
        // The catch audits the action text with the exception message before filling the reply's
        // error.
        m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, e.Message));
        ret.error.number = e.HResult;
        ret.error.description = e.Message;
        if (Debug) Console.WriteLine("SiteUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
        return ret;
      }
      return ret;
    }

    /// <summary>
    /// Sets Active to "1" on each site listed in siteslist, looking each one up by code in the
    /// opened collection. The call is refused unless the password policy allows site activation. A
    /// four-eyes refusal does not stop the batch: that site is audited and skipped while the others
    /// are still activated, and one four-eyes error is returned after the loop. For example, with
    /// sites A and B where the caller last changed A, B is activated and saved, A is left as it
    /// was, and the reply carries the four-eyes error.
    /// </summary>
    [SwaggerWcfTag("Rights - Site")]
    public ActivateSiteRep SiteActivate(ActivateSiteReq p_oDataReq)
    {
      UMAPILib.UMAPISites um_Sites;
      UMAPILib.UMAPISite um_Site;
      int i;
      bool four_eyes, b_four_eye_checked;
      PasswordPolicyWeb m_oPasswordPolicyWeb;

      if (Debug) Console.WriteLine("SiteActivate method has been called");
      // This text has no site code and is used for the level, right and policy refusals. Inside
      // the loop it is replaced for each site, so an exception is audited under the code of the
      // site being processed.
      string auditMsg = UMAPIException.resourceManager.GetString("UMAPIActivateSite", m_iAuditLang);

      ActivateSiteRep ret = new ActivateSiteRep();
      ret.error = new Erreur();

      try
      {
        if (this.m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umSecurityLevelSupervisor)
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _LEVEL_ERROR_MSG_));
          ret.error.number = Rights._RIGHT_LEVEL_;
          ret.error.description = Rights._LEVEL_ERROR_MSG_;
          return ret;
        }
        if (!this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_SITES_ACTIVATE_))
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _PERMISSION_ERROR_MSG_));
          ret.error.number = Rights._RIGHT_SITES_ACTIVATE_;
          ret.error.description = Rights._PERMISSION_ERROR_MSG_;
          return ret;
        }

        m_oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
        if (!m_oPasswordPolicyWeb.ActivateSites)
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _NO_ACTIVATION_MSG_));
          // The policy refusal reuses the activate right number as its error number, with its own
          // message.
          ret.error.number = Rights._RIGHT_SITES_ACTIVATE_;
          ret.error.description = Rights._NO_ACTIVATION_MSG_;
          return ret;
        }

        um_Sites = new UMAPISites();
        um_Sites.CopyWorkgroupInfos(this.m_oLoggedUser);
        um_Sites.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);

        four_eyes = m_oPasswordPolicyWeb.FourEyesSites;
        b_four_eye_checked = false;
        for (i = 0; i < p_oDataReq.siteslist.Count; i++)
        {
          auditMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIActivateSite", m_iAuditLang), p_oDataReq.siteslist[i]);

          // The collection is indexed by the site code cast to object. If this lookup or a save
          // throws, sites already updated earlier in the list stay updated.
          um_Site = (UMAPILib.UMAPISite)um_Sites[(object)p_oDataReq.siteslist[i]];
          um_Site.CopyWorkgroupInfos(this.m_oLoggedUser);

          if (four_eyes)
          {
            if (um_Site.LastActionUser == this.m_strWebUser)
            {
              m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _4EYES_ERROR_MSG_));
              b_four_eye_checked = true;
              continue;
            }
          }

          um_Site.Active = "1";
          um_Site.LastActionUser = m_strWebUser;
          // Each site is saved and audited on its own, inside the loop, rather than once at the
          // end.
          um_Site.Update();
          m_oLoggedUser.SystemAudit.AddSystemInfoLog(auditMsg);
        }
        // The four-eyes error is returned only after all other sites in the list have been
        // handled.
        if (b_four_eye_checked)
        {
          ret.error.number = Rights._4EYES_ERROR_;
          ret.error.description = Rights._4EYES_ERROR_MSG_;
          return ret;
        }
      }
      catch (Exception e)
      {
        m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, e.Message));
        ret.error.number = e.HResult;
        ret.error.description = e.Message;
        if (Debug) Console.WriteLine("SiteActivate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
        return ret;
      }
      return ret;
    }

    /// <summary>
    /// Works exactly like SiteActivate, but sets Active to "0" and uses the deactivate right and
    /// its own audit resource. Four-eyes refusals are handled the same way: the site is skipped and
    /// one error is returned at the end.
    /// </summary>
    [SwaggerWcfTag("Rights - Site")]
    public DeactivateSiteRep SiteDeactivate(DeactivateSiteReq p_oDataReq)
    {
      UMAPILib.UMAPISites um_Sites;
      UMAPILib.UMAPISite um_Site;
      int i;
      bool four_eyes, b_four_eye_checked;
      PasswordPolicyWeb m_oPasswordPolicyWeb;

      if (Debug) Console.WriteLine("SiteDeactivate method has been called");
      string auditMsg = UMAPIException.resourceManager.GetString("UMAPIDeactivateSite", m_iAuditLang);

      DeactivateSiteRep ret = new DeactivateSiteRep();
      ret.error = new Erreur();

      try
      {
        if (this.m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umSecurityLevelSupervisor)
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _LEVEL_ERROR_MSG_));
          ret.error.number = Rights._RIGHT_LEVEL_;
          ret.error.description = Rights._LEVEL_ERROR_MSG_;
          return ret;
        }
        if (!this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_SITES_DEACTIVATE_))
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _PERMISSION_ERROR_MSG_));
          ret.error.number = Rights._RIGHT_SITES_DEACTIVATE_;
          ret.error.description = Rights._PERMISSION_ERROR_MSG_;
          return ret;
        }

        m_oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
        // Deactivation is controlled by the same ActivateSites policy flag as activation.
        if (!m_oPasswordPolicyWeb.ActivateSites)
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _NO_ACTIVATION_MSG_));
          ret.error.number = Rights._RIGHT_SITES_DEACTIVATE_;
          ret.error.description = Rights._NO_ACTIVATION_MSG_;
          return ret;
        }

        um_Sites = new UMAPISites();
        um_Sites.CopyWorkgroupInfos(this.m_oLoggedUser);
        um_Sites.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);

        four_eyes = m_oPasswordPolicyWeb.FourEyesSites;
        b_four_eye_checked = false;
        for (i = 0; i < p_oDataReq.siteslist.Count; i++)
        {
          auditMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIDeactivateSite", m_iAuditLang), p_oDataReq.siteslist[i]);

          um_Site = (UMAPILib.UMAPISite)um_Sites[(object)p_oDataReq.siteslist[i]];
          um_Site.CopyWorkgroupInfos(this.m_oLoggedUser);

          if (four_eyes)
          {
            if (um_Site.LastActionUser == this.m_strWebUser)
            {
              m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _4EYES_ERROR_MSG_));
              b_four_eye_checked = true;
              continue;
            }
          }

          um_Site.Active = "0";
          um_Site.LastActionUser = m_strWebUser;
          um_Site.Update();
          m_oLoggedUser.SystemAudit.AddSystemInfoLog(auditMsg);
        }
        if (b_four_eye_checked)
        {
          ret.error.number = Rights._4EYES_ERROR_;
          ret.error.description = Rights._4EYES_ERROR_MSG_;
          return ret;
        }
      }
      catch (Exception e)
      {
        m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, e.Message));
        ret.error.number = e.HResult;
        ret.error.description = e.Message;
        if (Debug) Console.WriteLine("SiteDeactivate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
        return ret;
      }
      return ret;
    }

    /// <summary>
    /// Builds one User per entry of the collection, in collection order. Profiles and sites are
    /// added only when the matching flag is set, through GetProfileList and GetSiteList. When the
    /// collection is empty, users is never assigned, so the caller keeps whatever array or null it
    /// passed in.
    /// </summary>
    private void GetUserList(UMAPIUsers um_users, ref User[] users, bool p_blnGetProfileList, bool p_blnGetSiteList)
    {
      int users_nb;
      users_nb = um_users.Count;
      if (users_nb > 0)
      {
        users = new User[users_nb];
      }
      for (int i = 0; i < users_nb; i++)
      {
        UMAPIUser um_user_a = (UMAPIUser)um_users[(object)i];
        um_user_a.CopyWorkgroupInfos(this.m_oLoggedUser);
        users[i] = new User();
        users[i].name = um_user_a.Code;
        users[i].description = um_user_a.Description;
        users[i].email = um_user_a.EMail;
        users[i].lang = um_user_a.Lang;
        users[i].securitylevel = (int)um_user_a.SecurityLevel;
        // DateTime.MinValue means no end date and gives an empty string; any other date is written
        // as yyyy-MM-dd using the invariant culture.
        users[i].validtilldate = (um_user_a.ValidTillDate == DateTime.MinValue) ? "" : um_user_a.ValidTillDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        users[i].active = (um_user_a.Active == "1");
        users[i].lastactionuser = um_user_a.LastActionUser;
        users[i].isvirtual = um_user_a.Virtual;
        users[i].issecurityleveldefined = um_user_a.IsSecurityLevelDefined;
        users[i].islanguagedefined = um_user_a.IsLanguageDefined;
        // Two-factor is true only when the flag is exactly "1". A null flag compares as different,
        // so it gives false.
        users[i].twofactorauthlevel = (String.Compare(um_user_a.TwoFactorAuth, "1") == 0);
        users[i].tfasecretcodevalid = um_user_a.TFASecretCodeValid;
        // The lock has three cases: MinValue gives "", MaxValue gives "MAX", and anything else
        // gives the date. The next line splits the time the same way, so a lock ending at 14:05:09
        // gives "140509".
        users[i].lockedtilldate = (um_user_a.LockedTillDate == DateTime.MinValue) ? "" : (um_user_a.LockedTillDate == DateTime.MaxValue) ? "MAX" : um_user_a.LockedTillDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        users[i].lockedtilltime = (um_user_a.LockedTillDate == DateTime.MinValue) ? "" : (um_user_a.LockedTillDate == DateTime.MaxValue) ? "MAX" : um_user_a.LockedTillDate.ToString("HHmmss", CultureInfo.InvariantCulture);
        users[i].authenticationtype = (int)um_user_a.AuthenticationType;
        if (p_blnGetProfileList)
        {
          // The array element's profiles field is passed by ref, so the helper fills it in place.
          this.GetProfileList((UMAPIProfiles)um_user_a.Profiles, ref users[i].profiles);
        }
        if (p_blnGetSiteList)
        {
          this.GetSiteList((UMAPISites)um_user_a.Sites, ref users[i].sites);
        }
      }
    }

    /// <summary>
    /// Opens the users collection of the given user's database and workgroup, with an empty string
    /// as the third argument, then delegates to the collection overload. This overload sets
    /// Workgroup directly instead of calling CopyWorkgroupInfos.
    /// </summary>
    private void GetUserList(UMAPIUser um_user, ref User[] users, bool p_blnGetProfileList, bool p_blnGetSiteList)
    {
      UMAPIUsers um_users = new UMAPIUsers();
      um_users.Workgroup = um_user.Workgroup;
      um_users.Open(um_user.Database, um_user, "");
      GetUserList(um_users, ref users, p_blnGetProfileList, p_blnGetSiteList);
    }

    /// <summary>
    /// Returns the workgroup's users, each with its profiles and sites, and optionally the full
    /// profile and site lists. The caller needs any one of three rights; the denial always reports
    /// the users-access right number.
    /// </summary>
    [SwaggerWcfTag("Rights - User")]
    public RetourUserList UserList(DataUserList data_in)
    {
      RetourUserList data_out = new RetourUserList();

      if (Debug) Console.WriteLine("UserList method has been called");

      data_out.error = new Erreur();
      try
      {
        if (this.m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umSecurityLevelSupervisor)
        {
          data_out.error.number = Rights._RIGHT_LEVEL_;
          data_out.error.description = Rights._LEVEL_ERROR_MSG_;
          return data_out;
        }
        if (!(this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_USERS_ACCESS_) || this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_PROFILES_EDIT_) || this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_SITES_EDIT_)))
        {
          data_out.error.number = Rights._RIGHT_USERS_ACCESS_;
          data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
          return data_out;
        }

        // This database object is used only to read the current data version for the cache check
        // and update.
        UMAPIDatabase l_db = new UMAPIDatabase();
        l_db.Workgroup = this.m_oLoggedUser.Workgroup;
        // A cached list is reused only when this workgroup has an entry and this workgroup's stored
        // data version equals the database's current one. Debug mode always rebuilds and never writes
        // to the cache.
        object l_cachedVersion;
        if (CacheInfos.hashUsers.ContainsKey(m_strWebWorkgroup) && s_userListDataVersions.TryGetValue(m_strWebWorkgroup, out l_cachedVersion) && object.Equals(l_cachedVersion, l_db.UMAPIDataVersion) && !Debug)
        {
          // The reply receives the same array object that is stored in the cache, so every caller
          // shares it.
          data_out.users = (User[])CacheInfos.hashUsers[m_strWebWorkgroup];
        }
        else
        {
          // A rebuild always asks for each user's profiles and sites, whatever the request flags
          // say, so a cached array is complete for any later request.
          GetUserList(this.m_oLoggedUser, ref data_out.users, true, true);
          if (!Debug)
          {
            if (CacheInfos.hashUsers.ContainsKey(m_strWebWorkgroup))
              CacheInfos.hashUsers[m_strWebWorkgroup] = data_out.users;
            else
              CacheInfos.hashUsers.Add(m_strWebWorkgroup, data_out.users);
            // CacheInfos.dataversion is one value for all workgroups. The copy stored per
            // workgroup is what the reuse check compares.
            CacheInfos.dataversion = l_db.UMAPIDataVersion;
            s_userListDataVersions[m_strWebWorkgroup] = CacheInfos.dataversion;
          }
        }
        // The request flags only control the extra top-level lists; they never change the users
        // part.
        if (data_in.bGetProfileList)
        {
          GetProfileList(ref data_out.profiles);
        }
        if (data_in.bGetSiteList)
        {
          this.GetSiteList(ref data_out.sites);
        }
      }
      catch (Exception e)
      {
        data_out.error.number = e.HResult;
        data_out.error.description = e.Message;
        if (Debug) Console.WriteLine("UserList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
        return data_out;
      }
      return data_out;
    }

    /// <summary>
    /// Removes each user named in userslist from the users collection. Four-eyes on users is
    /// applied the same way as for sites: a refused user is skipped and the others are still
    /// deleted. The reply then carries the remaining users, with their profiles and sites, and the
    /// four-eyes error is set only after that list is built.
    /// </summary>
    [SwaggerWcfTag("Rights - User")]
    public RetourUserList UserDelete(DataUserDelete data_in)
    {
      RetourUserList data_out = new RetourUserList();
      UMAPIUsers um_users;
      int i;
      bool four_eyes, b_four_eye_checked;
      PasswordPolicyWeb m_oPasswordPolicyWeb;

      if (Debug) Console.WriteLine("UserDelete method has been called");

      string auditMsg = UMAPIException.resourceManager.GetString("UMAPIDeleteUser", m_iAuditLang);

      data_out.error = new Erreur();
      try
      {
        if (this.m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.umSecurityLevelSupervisor)
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _LEVEL_ERROR_MSG_));
          data_out.error.number = Rights._RIGHT_LEVEL_;
          data_out.error.description = Rights._LEVEL_ERROR_MSG_;
          return data_out;
        }
        if (!this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)Rights._RIGHT_USERS_DELETE_))
        {
          m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _PERMISSION_ERROR_MSG_));
          data_out.error.number = Rights._RIGHT_USERS_DELETE_;
          data_out.error.description = Rights._PERMISSION_ERROR_MSG_;
          return data_out;
        }

        um_users = new UMAPIUsers();
        um_users.CopyWorkgroupInfos(this.m_oLoggedUser);
        um_users.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser, null);

        m_oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
        // This uses the users four-eyes setting, not the sites one.
        four_eyes = m_oPasswordPolicyWeb.FourEyesUsers;

        b_four_eye_checked = false;
        for (i = 0; i < data_in.userslist.Count; i++)
        {
          auditMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIDeleteUser", m_iAuditLang), data_in.userslist[i]);

          if (four_eyes)
          {
            // The user is looked up by name through the string indexer, and its last action user
            // is compared with the caller.
            if (((UMAPIUser)um_users[data_in.userslist[i]]).LastActionUser == this.m_strWebUser)
            {
              m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, _4EYES_ERROR_MSG_));
              b_four_eye_checked = true;
              continue;
            }
          }

          // Each removal is audited as soon as it returns, so earlier deletions stay logged even
          // if a later name throws.
          um_users.Remove(data_in.userslist[i]);
          m_oLoggedUser.SystemAudit.AddSystemInfoLog(auditMsg);
        }

        // The list is built from the same collection after the removals, so the reply shows what
        // was deleted even when some users were refused.
        GetUserList(um_users, ref data_out.users, true, true);
        if (b_four_eye_checked)
        {
          data_out.error.number = Rights._4EYES_ERROR_;
          data_out.error.description = Rights._4EYES_ERROR_MSG_;
          return data_out;
        }
      }
      catch (Exception e)
      {
        // Unlike the other methods, this catch has no debug output and no early return; it falls
        // through to the final return with whatever the reply already holds.
        m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", auditMsg, e.Message));
        data_out.error.number = e.HResult;
        data_out.error.description = e.Message;
      }
      return data_out;
    }


  }
}
