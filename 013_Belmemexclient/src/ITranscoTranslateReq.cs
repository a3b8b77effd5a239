/*
 * Has the same tablename and invalue pair, with the same DispIds, as ITranscoDelReq, but its own
 * Guid makes COM treat it as a distinct interface.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("9B82EFCC-3AD7-413A-8EA4-A50543861387")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITranscoTranslateReq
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
