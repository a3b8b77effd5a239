/*
 * Exposes two read-write strings, tablename and invalue, to late-bound COM callers; its shape
 * matches ITranscoTranslateReq member for member.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("9BC576DF-68E7-4BE0-BDEB-096E891EBAE0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITranscoDelReq
    {
        [DispId(1610743808)]
        string tablename
        {
            get; set;
        }
        [DispId(1610743810)]
        string invalue
        {
            get; set;
        }

    }
}
