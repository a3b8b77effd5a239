// Stand-in for UMAPIException of the UMAPILib COM library: the error the library throws, with an
// HResult per message, and the library's message table (resourceManager) the callers read their
// audit texts from. A name the table lacks gives the name itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace UMAPILib
{
    public class UMAPIException : Exception
    {
        /// <summary>
        /// HResults of the library's errors, numbered by UMAPIExceptionResEnum from this base: the two
        /// password-to-change errors are 0xC004002A and 0xC004002B, the ones the client library's login
        /// dialog compares to open its change-password dialog.
        /// </summary>
        private const int HRESULT_BASE = unchecked((int)0xC0040029);

        public static ResourceManager resourceManager = new UMAPIMessages();

        public UMAPIException(string p_strMessage) : base(p_strMessage)
        {
            HResult = HRESULT_BASE;
        }

        public UMAPIException(UmapiEnums.ExceptionMessagesEnum p_eMessage, CultureInfo p_oCulture)
            : base(resourceManager.GetString(((UmapiEnums.UMAPIExceptionResEnum)p_eMessage).ToString(), p_oCulture))
        {
            HResult = HRESULT_BASE + (int)p_eMessage;
        }

        internal UMAPIException(UmapiEnums.UMAPIExceptionResEnum p_eMessage)
            : this((UmapiEnums.ExceptionMessagesEnum)p_eMessage, CultureInfo.CurrentCulture)
        {
        }
    }

    internal class UMAPIMessages : ResourceManager
    {
        private static readonly Dictionary<string, string> s_dicMessages = new Dictionary<string, string>
        {
            { "UMAPI_Auth_Invalid_UserName_Passwd", "The password does not follow the rules on the user name: it must be changed." },
            { "UMAPI_Auth_Invalid_Passwd", "The password has expired or must be changed." },
            { "UMAPI_Auth_Access_Denied", "Access denied: unknown user or wrong password." },
            { "UMAPI_Auth_Account_Locked", "The account is locked or inactive." },
            { "UMAPI_Session_Invalid", "The session is unknown or has expired." },
            { "Audit.Antifraude.Blacklist.AddWhitelist", "Antifraude - Blacklist - Add Whitelist: {0}" },
            { "Audit.Antifraude.Blacklist.Create", "Antifraude - Blacklist - Create: {0}, {1}" },
            { "Audit.Antifraude.Blacklist.Delete", "Antifraude - Blacklist - Delete: {0}" },
            { "Audit.Antifraude.Blacklist.Import", "Antifraude - Blacklist - Import: {0}" },
            { "Audit.Antifraude.Blacklist.ImportSuccess", "Antifraude - Blacklist - Import Success: {0}, {1}, {2}" },
            { "Audit.Antifraude.Blacklist.Update", "Antifraude - Blacklist - Update: {0}, {1}" },
            { "Audit.Antifraude.MandateList.Create", "Antifraude - Mandate List - Create: {0}, {1}" },
            { "Audit.Antifraude.MandateList.Delete", "Antifraude - Mandate List - Delete: {0}" },
            { "Audit.Antifraude.MandateList.Import", "Antifraude - Mandate List - Import: {0}" },
            { "Audit.Antifraude.MandateList.ImportSuccess", "Antifraude - Mandate List - Import Success: {0}, {1}, {2}" },
            { "Audit.Antifraude.MandateList.Update", "Antifraude - Mandate List - Update: {0}, {1}" },
            { "Audit.Antifraude.RiskTransac.Create", "Antifraude - Risk Transac - Create: {0}" },
            { "Audit.Antifraude.RiskTransac.Delete", "Antifraude - Risk Transac - Delete: {0}" },
            { "Audit.Antifraude.RiskTransac.Update", "Antifraude - Risk Transac - Update: {0}" },
            { "Audit.Antifraude.Whitelist.AddBlacklist", "Antifraude - Whitelist - Add Blacklist: {0}" },
            { "Audit.Antifraude.Whitelist.Create", "Antifraude - Whitelist - Create: {0}, {1}" },
            { "Audit.Antifraude.Whitelist.Delete", "Antifraude - Whitelist - Delete: {0}" },
            { "Audit.Antifraude.Whitelist.Import", "Antifraude - Whitelist - Import: {0}" },
            { "Audit.Antifraude.Whitelist.ImportSuccess", "Antifraude - Whitelist - Import Success: {0}, {1}, {2}" },
            { "Audit.Antifraude.Whitelist.Update", "Antifraude - Whitelist - Update: {0}, {1}" },
            { "Audit.Apifmt.AddProduct", "Apifmt - Add Product: {0}" },
            { "Audit.Apifmt.AddProject", "Apifmt - Add Project: {0}, {1}" },
            { "Audit.Apifmt.AddWork", "Apifmt - Add Work: {0}, {1}, {2}" },
            { "Audit.Apifmt.DeleteProduct", "Apifmt - Delete Product: {0}" },
            { "Audit.Apifmt.DeleteProject", "Apifmt - Delete Project: {0}, {1}" },
            { "Audit.Apifmt.DeleteWork", "Apifmt - Delete Work: {0}, {1}, {2}" },
            { "Audit.Apifmt.UpdateProduct", "Apifmt - Update Product: {0}" },
            { "Audit.Apifmt.UpdateProject", "Apifmt - Update Project: {0}, {1}" },
            { "Audit.Apifmt.UpdateWork", "Apifmt - Update Work: {0}, {1}, {2}" },
            { "Audit.Bkstmt.Stmtacc.AvailableBalanceCorrect", "Bkstmt - Stmtacc - Available Balance Correct: {0}" },
            { "Audit.Bkstmt.Stmtacc.BalanceCorrect", "Bkstmt - Stmtacc - Balance Correct: {0}" },
            { "Audit.Bkstmt.Stmtacc.OptionsSave", "Bkstmt - Stmtacc - Options Save" },
            { "Audit.Bkstmt.Stmtdel.Activate", "Bkstmt - Stmtdel - Activate: {0}, {1}" },
            { "Audit.Bkstmt.Stmtdel.Activate.Id", "Bkstmt - Stmtdel - Activate - Id: {0}" },
            { "Audit.Bkstmt.Stmtdel.Create", "Bkstmt - Stmtdel - Create: {0}, {1}" },
            { "Audit.Bkstmt.Stmtdel.Deactivate", "Bkstmt - Stmtdel - Deactivate: {0}, {1}" },
            { "Audit.Bkstmt.Stmtdel.Deactivate.Id", "Bkstmt - Stmtdel - Deactivate - Id: {0}" },
            { "Audit.Bkstmt.Stmtdel.Delete", "Bkstmt - Stmtdel - Delete: {0}, {1}" },
            { "Audit.Bkstmt.Stmtdel.Delete.Id", "Bkstmt - Stmtdel - Delete - Id: {0}" },
            { "Audit.Bkstmt.Stmtdel.NbrDelAcct", "Bkstmt - Stmtdel - Nbr Del Acct: {0}" },
            { "Audit.Bkstmt.Stmtdel.NbrDelNtf", "Bkstmt - Stmtdel - Nbr Del Ntf: {0}" },
            { "Audit.Bkstmt.Stmtdel.NbrDelRpt", "Bkstmt - Stmtdel - Nbr Del Rpt: {0}" },
            { "Audit.Bkstmt.Stmtdel.NbrDelSts", "Bkstmt - Stmtdel - Nbr Del Sts: {0}" },
            { "Audit.Bkstmt.Stmtdel.Update", "Bkstmt - Stmtdel - Update: {0}, {1}" },
            { "Audit.Bkstmt.Stmtdel.Update.Id", "Bkstmt - Stmtdel - Update - Id: {0}" },
            { "Audit.Bkstmt.Stmtexp.Activate", "Bkstmt - Stmtexp - Activate: {0}, {1}" },
            { "Audit.Bkstmt.Stmtexp.Activate.Id", "Bkstmt - Stmtexp - Activate - Id: {0}" },
            { "Audit.Bkstmt.Stmtexp.Create", "Bkstmt - Stmtexp - Create: {0}, {1}" },
            { "Audit.Bkstmt.Stmtexp.Deactivate", "Bkstmt - Stmtexp - Deactivate: {0}, {1}" },
            { "Audit.Bkstmt.Stmtexp.Deactivate.Id", "Bkstmt - Stmtexp - Deactivate - Id: {0}" },
            { "Audit.Bkstmt.Stmtexp.Delete", "Bkstmt - Stmtexp - Delete: {0}, {1}" },
            { "Audit.Bkstmt.Stmtexp.Delete.Id", "Bkstmt - Stmtexp - Delete - Id: {0}" },
            { "Audit.Bkstmt.Stmtexp.Update", "Bkstmt - Stmtexp - Update: {0}, {1}" },
            { "Audit.Bkstmt.Stmtexp.Update.Id", "Bkstmt - Stmtexp - Update - Id: {0}" },
            { "Audit.Bkstmt.Stmtgrp.Create", "Bkstmt - Stmtgrp - Create: {0}" },
            { "Audit.Bkstmt.Stmtgrp.Delete", "Bkstmt - Stmtgrp - Delete: {0}" },
            { "Audit.Bkstmt.Stmtgrp.Import", "Bkstmt - Stmtgrp - Import" },
            { "Audit.Bkstmt.Stmtgrp.Update", "Bkstmt - Stmtgrp - Update: {0}" },
            { "Audit.Bkstmt.Stmtimp.AddJob", "Bkstmt - Stmtimp - Add Job: {0}" },
            { "Audit.Bkstmt.Stmtimp.EndTrtJob", "Bkstmt - Stmtimp - End Trt Job: {0}" },
            { "Audit.Bkstmt.Stmtimp.EndTrtJobWithError", "Bkstmt - Stmtimp - End Trt Job With Error: {0}" },
            { "Audit.Bkstmt.Stmtimp.type", "Bkstmt - Stmtimp - type" },
            { "Audit.Bkstmt.Stmtmon.Purge", "Bkstmt - Stmtmon - Purge: {0}" },
            { "Audit.Bkstmt.Stmtmon.Relaunch", "Bkstmt - Stmtmon - Relaunch: {0}" },
            { "Audit.Bkstmt.Stmtrpt.Activate", "Bkstmt - Stmtrpt - Activate: {0}, {1}" },
            { "Audit.Bkstmt.Stmtrpt.Activate.Id", "Bkstmt - Stmtrpt - Activate - Id: {0}" },
            { "Audit.Bkstmt.Stmtrpt.Create", "Bkstmt - Stmtrpt - Create: {0}, {1}" },
            { "Audit.Bkstmt.Stmtrpt.Deactivate", "Bkstmt - Stmtrpt - Deactivate: {0}, {1}" },
            { "Audit.Bkstmt.Stmtrpt.Deactivate.Id", "Bkstmt - Stmtrpt - Deactivate - Id: {0}" },
            { "Audit.Bkstmt.Stmtrpt.Delete", "Bkstmt - Stmtrpt - Delete: {0}, {1}" },
            { "Audit.Bkstmt.Stmtrpt.Delete.Id", "Bkstmt - Stmtrpt - Delete - Id: {0}" },
            { "Audit.Bkstmt.Stmtrpt.Update", "Bkstmt - Stmtrpt - Update: {0}, {1}" },
            { "Audit.Bkstmt.Stmtrpt.Update.Id", "Bkstmt - Stmtrpt - Update - Id: {0}" },
            { "Audit.Sign.AddFile.Send.Error", "Sign - Add File - Send - Error: {0}, {1}" },
            { "Audit.Sign.AddFile.Send.Success", "Sign - Add File - Send - Success: {0}" },
            { "Audit.Sign.Certificats.EBICS.Init", "Sign - Certificats - EBICS - Init: {0}" },
            { "Audit.Sign.Certificats.EBICS.Revoke", "Sign - Certificats - EBICS - Revoke: {0}" },
            { "Audit.Sign.Certificats.EBICS.Update", "Sign - Certificats - EBICS - Update: {0}" },
            { "Audit.Sign.Dashboard.Creation", "Sign - Dashboard - Creation: {0}" },
            { "Audit.Sign.Dashboard.Delete", "Sign - Dashboard - Delete: {0}" },
            { "Audit.Sign.Dashboard.Update", "Sign - Dashboard - Update: {0}" },
            { "Audit.Sign.Files.Edit", "Sign - Files - Edit: {0}" },
            { "Audit.Sign.Files.FullTicket.Edit", "Sign - Files - Full Ticket - Edit: {0}" },
            { "Audit.Sign.Password.Change", "Sign - Password - Change: {0}" },
            { "Audit.Signe.Certificats.EBICS.Edition", "Signe - Certificats - EBICS - Edition: {0}" },
            { "Audit.Thdpartlist.", "Thdpartlist - : {0}" },
            { "Audit.Thdpartlist.CreateManualId", "Thdpartlist - Create Manual Id: {0}, {1}" },
            { "Audit.Thdpartlist.ImportId", "Thdpartlist - Import Id: {0}" },
            { "Audit.Thdpartlist.ImportSuccessId", "Thdpartlist - Import Success Id: {0}, {1}, {2}" },
            { "Audit.Thdpartlist.UpdateManualId", "Thdpartlist - Update Manual Id: {0}, {1}" },
            { "Audit.UMAPIAddUserToProfile", "Add User To Profile: {0}, {1}" },
            { "Audit.UMAPIAddUserToSite", "Add User To Site: {0}, {1}" },
            { "Audit.UMAPIChangeSettings", "Change Settings: {0}" },
            { "Audit.UMAPIChangeSettingsActivation", "Change Settings Activation: {0}" },
            { "Audit.UMAPIChangeSettingsLDAP", "Change Settings LDAP: {0}" },
            { "Audit.UMAPIChangeSettingsSAML", "Change Settings SAML: {0}" },
            { "Audit.UMAPIChangeSettingsSageID", "Change Settings Sage ID: {0}" },
            { "Audit.UMAPIChangeSettingsSageIDV2", "Change Settings Sage IDV2: {0}" },
            { "Audit.UMAPIChangeSettingsSecure", "Change Settings Secure: {0}" },
            { "Audit.UMAPIDeleteUserFromProfile", "Delete User From Profile: {0}, {1}" },
            { "Audit.UMAPIDeleteUserFromSite", "Delete User From Site: {0}, {1}" },
            { "Audit.UMAPIUserChangedHisPassword", "User Changed His Password: {0}" },
            { "MSG_ACCESS_DENIED", "Access denied." },
            { "UMAPIActivateProfile", "Activate Profile" },
            { "UMAPIActivateSite", "Activate Site" },
            { "UMAPIActivateUser", "Activate User" },
            { "UMAPIAddProfile", "Add Profile" },
            { "UMAPIAddSite", "Add Site" },
            { "UMAPIAddUser", "Add User" },
            { "UMAPIDeactivateProfile", "Deactivate Profile" },
            { "UMAPIDeactivateSite", "Deactivate Site" },
            { "UMAPIDeactivateUser", "Deactivate User" },
            { "UMAPIDeleteProfile", "Delete Profile" },
            { "UMAPIDeleteSite", "Delete Site" },
            { "UMAPIDeleteUser", "Delete User" },
            { "UMAPIProfileListUpdate", "Profile List Update: {0}, {1}" },
            { "UMAPIReinitTwofactorauthUser", "Reinit Twofactorauth User" },
            { "UMAPIRightsProfile", "Rights Profile" },
            { "UMAPISyncProfile", "Sync Profile" },
            { "UMAPIUpdateProfile", "Update Profile" },
            { "UMAPIUpdateSite", "Update Site" },
            { "UMAPIUpdateUser", "Update User" },
            { "labelSiteText", "label Site Text" },
            { "lbFormerPw.Text", "lb Former Pw - Text" },
            { "lbNewPw.Text", "lb New Pw - Text" },
            { "lbNewPwConfirmation.Text", "lb New Pw Confirmation - Text" },
            { "linkLabelCancel.LinkText", "link Label Cancel - Link Text" },
            { "msg_wrong_password", "msg_wrong_password" },
            { "title.Text", "title - Text" },
            { "titleU2", "title U2" },
            { "titleU2Com", "title U2Com" },
            { "titleU2Sign", "title U2Sign" },
            { "titleXBE", "title XBE" },
            { "titleXBESign", "title XBESign" },
            { "titleXCS", "title XCS" },
        };

        public override string GetString(string name)
        {
            return GetString(name, CultureInfo.CurrentUICulture);
        }

        public override string GetString(string name, CultureInfo culture)
        {
            string l_str;
            return name != null && s_dicMessages.TryGetValue(name, out l_str) ? l_str : name;
        }
    }
}
