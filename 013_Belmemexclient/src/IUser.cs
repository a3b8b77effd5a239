/*
 * Exposes a user account to COM clients through IDispatch as nineteen read-write properties, from
 * identity and contact strings to security, authentication, lock and validity settings, plus two
 * properties typed object.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("C4AF02FF-82AB-40D8-BE57-A1CD14F5C2A8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUser
    {
        [DispId(1610743808)]
        string name
        {
            get; set;
        }
        [DispId(1610743810)]
        string description
        {
            get; set;
        }
        /// <summary>
        /// securitylevel and lang each have a separate boolean flag, issecurityleveldefined and
        /// islanguagedefined, and nothing here keeps a flag in step with its value.
        /// </summary>
        [DispId(1610743812)]
        int securitylevel
        {
            get; set;
        }
        [DispId(1610743814)]
        string lang
        {
            get; set;
        }
        [DispId(1610743816)]
        string email
        {
            get; set;
        }
        [DispId(1610743818)]
        int authenticationtype
        {
            get; set;
        }
        [DispId(1610743820)]
        bool authenticatex509
        {
            get; set;
        }
        [DispId(1610743822)]
        string validtilldate
        {
            get; set;
        }
        [DispId(1610743824)]
        bool active
        {
            get; set;
        }
        [DispId(1610743826)]
        string lastactionuser
        {
            get; set;
        }
        [DispId(1610743828)]
        bool isvirtual
        {
            get; set;
        }
        [DispId(1610743830)]
        bool issecurityleveldefined
        {
            get; set;
        }
        [DispId(1610743832)]
        bool islanguagedefined
        {
            get; set;
        }
        /// <summary>
        /// This property is a bool, so COM callers pass true or false here rather than a number.
        /// </summary>
        [DispId(1610743834)]
        bool twofactorauthlevel
        {
            get; set;
        }
        [DispId(1610743836)]
        string tfasecretcodevalid
        {
            get; set;
        }
        /// <summary>
        /// Lock and validity moments are plain strings, with date and time split across two
        /// properties, so no format is enforced at this interface.
        /// </summary>
        [DispId(1610743838)]
        string lockedtilldate
        {
            get; set;
        }
        [DispId(1610743840)]
        string lockedtilltime
        {
            get; set;
        }
        /// <summary>
        /// profiles and sites are typed object, which COM passes as a VARIANT, so callers must know
        /// the actual type held to use them.
        /// </summary>
        [DispId(1610743842)]
        object profiles
        {
            get; set;
        }
        [DispId(1610743844)]
        object sites
        {
            get; set;
        }

    }
}
