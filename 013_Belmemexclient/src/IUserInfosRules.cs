/*
 * Exposes account policy settings to COM clients as read-write properties: integer password
 * limits, a default password string, and boolean switches, many grouped under Activate and
 * FourEyes name prefixes.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("DCBB748E-D234-469C-8357-99F787AEF009")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUserInfosRules
    {
        /// <summary>
        /// Name prefixes give each type: i for int, b for bool, s for string; the interface sets no
        /// range for the int limits.
        /// </summary>
        [DispId(1610743808)]
        int iAccountsMinDigitsInPassword
        {
            get; set;
        }
        [DispId(1610743810)]
        int iAccountsMinCapLettersInPassword
        {
            get; set;
        }
        [DispId(1610743812)]
        int iAccountsMinPasswordLength
        {
            get; set;
        }
        [DispId(1610743814)]
        int iAccountsCheckPasswordsHistoryLength
        {
            get; set;
        }
        [DispId(1610743816)]
        bool bAccountsCheckPasswordsDifferFromUserName
        {
            get; set;
        }
        [DispId(1610743818)]
        string sAccountsDefaultPassword
        {
            get; set;
        }
        [DispId(1610743820)]
        bool bUseCustomLDAPServer
        {
            get; set;
        }
        [DispId(1610743822)]
        bool bSageIDEnabled
        {
            get; set;
        }
        [DispId(1610743824)]
        bool bSAMLEnabled
        {
            get; set;
        }
        [DispId(1610743826)]
        bool bSAMLUseMail
        {
            get; set;
        }
        /// <summary>
        /// The Activate switches cover users, sites and profiles, while the FourEyes switches below
        /// cover those three plus more areas; each is an independent bool.
        /// </summary>
        [DispId(1610743828)]
        bool bActivateUsers
        {
            get; set;
        }
        [DispId(1610743830)]
        bool bActivateSites
        {
            get; set;
        }
        [DispId(1610743832)]
        bool bActivateProfiles
        {
            get; set;
        }
        [DispId(1610743834)]
        bool bFourEyesUsers
        {
            get; set;
        }
        /// <summary>
        /// The DispId sequence jumps here from 1610743834 to 1610743840, so ids do not follow a
        /// fixed step; leave each id unchanged and keep every one unique.
        /// </summary>
        [DispId(1610743840)]
        bool bFourEyesSites
        {
            get; set;
        }
        [DispId(1610743842)]
        bool bFourEyesProfiles
        {
            get; set;
        }
        [DispId(1610743844)]
        bool bFourEyesParams
        {
            get; set;
        }
        [DispId(1610743846)]
        bool bFourEyesConception
        {
            get; set;
        }
        [DispId(1610743848)]
        bool bFourEyesCorrespondances
        {
            get; set;
        }
        /// <summary>
        /// Another gap in the ids, from 1610743848 to 1610743852; no member of this interface uses
        /// the skipped values.
        /// </summary>
        [DispId(1610743852)]
        bool bFourEyesThdpartlist
        {
            get; set;
        }
        [DispId(1610743854)]
        bool bSageIDV2Enabled
        {
            get; set;
        }
        /// <summary>
        /// From here on, Activate and FourEyes switches come in matching sets for Bankexport,
        /// Bankreport and Bankdelete, with no coupling enforced between them.
        /// </summary>
        [DispId(1610743856)]
        bool bActivateBankexport
        {
            get; set;
        }
        [DispId(1610743858)]
        bool bActivateBankreport
        {
            get; set;
        }
        [DispId(1610743860)]
        bool bActivateBankdelete
        {
            get; set;
        }
        [DispId(1610743862)]
        bool bActivateWorkflow
        {
            get; set;
        }
        [DispId(1610743864)]
        bool bActivateCtrlproc
        {
            get; set;
        }
        [DispId(1610743866)]
        bool bFourEyesBankexport
        {
            get; set;
        }
        [DispId(1610743868)]
        bool bFourEyesBankreport
        {
            get; set;
        }
        [DispId(1610743870)]
        bool bFourEyesBankdelete
        {
            get; set;
        }

    }
}
