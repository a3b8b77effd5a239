/*
 * Pairs a user value and a rules value, both typed object, so COM callers receive VARIANTs and
 * must work out the real types themselves.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("155E6825-2358-405E-8CE9-18F3CBD1C78B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUserInfosRep
    {
        [DispId(1610743808)]
        object user
        {
            get; set;
        }
        [DispId(1610743810)]
        object rules
        {
            get; set;
        }

    }
}
