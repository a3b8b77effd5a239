/*
 * Returns a selected workgroup name and a workgroups value typed object; its members and DispIds
 * match IWorkgroupListRep, under a different Guid.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("F9FA4691-E0EE-4E33-8DA9-6E2C66A7D283")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkgroupListNtRep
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
