/*
 * Holds two read-write boolean switches, bGetProfileList and bGetSiteList, set by a COM caller on
 * a list request through IDispatch.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("4A479A1D-5BD1-4C31-8F25-CB64CB69E464")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUserListReq
    {
        [DispId(1610743808)]
        bool bGetProfileList
        {
            get; set;
        }
        [DispId(1610743810)]
        bool bGetSiteList
        {
            get; set;
        }

    }
}
