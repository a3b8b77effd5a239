/*
 * Exposes a table name, an input and an output value to COM callers, each a read-write string
 * reached through IDispatch.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("D3ED3C62-E350-4CC4-8EAF-110BA12F5E59")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITranscoAddReq
    {
        [DispId(1610743808)]
        string tablename
        {
            get; set;
        }
        [DispId(1610743810)]
        string input
        {
            get; set;
        }
        [DispId(1610743812)]
        string output
        {
            get; set;
        }

    }
}
