using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    // Interface de type ApifmtFamily
    [Guid("A14D80D1-22A5-4FF8-AF91-EB7D9241676E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IApifmtFamily
    {
        // id.
        [DispId(0x60020000)]
        int id { get; set; }

        // name.
        [DispId(0x60020002)]
        string? name { get; set; }

        // desc.
        [DispId(0x60020004)]
        string? desc { get; set; }

        // type.
        [DispId(0x60020006)]
        FamilyType type { get; set; }
    }
}
