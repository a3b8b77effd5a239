/*
 * Returns users, profiles and sites as three object properties, each passed as a VARIANT, so COM
 * callers must know the actual types to read them.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("914DE573-91CF-423C-9A25-C6FF2665C1BC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUserListRep
    {
        [DispId(1610743808)]
        object users
        {
            get; set;
        }
        [DispId(1610743810)]
        object profiles
        {
            get; set;
        }
        [DispId(1610743812)]
        object sites
        {
            get; set;
        }

    }
}
