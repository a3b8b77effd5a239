using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    // Interface de type ApifmtFamilyListRep
    [Guid("B4EA9526-59E9-42C8-B99E-6B1C1F3915BF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IApifmtFamilyListRep
    {
        // Liste des familles
        [DispId(0x60020000)]
        object? families { get; set; }
    }
}
