/*
 * Has the same two members and DispIds as IWorkgroupListNtRep, but its own Guid makes COM treat it
 * as a separate interface.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("9B4D9F23-170C-4EF1-909D-1BC4AB066B93")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkgroupListRep
    {
        [DispId(1610743808)]
        string selectedworkgroup
        {
            get; set;
        }
        [DispId(1610743810)]
        object workgroups
        {
            get; set;
        }

    }
}
