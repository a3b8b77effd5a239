/*
 * Holds product and project as two read-write strings; unlike IWorkExecReq, product here is a
 * plain string rather than an ApifmtProductID value.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("CE8AF801-6DFC-405D-9277-C1435E013512")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkListReq
    {
        [DispId(1610743808)]
        string product
        {
            get; set;
        }
        [DispId(1610743810)]
        string project
        {
            get; set;
        }

    }
}
