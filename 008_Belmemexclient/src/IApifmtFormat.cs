using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    // Interface de type ApifmtFormat
    [Guid("253C437F-E619-4CC9-80A0-59D9A3CD7E75"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IApifmtFormat
    {
        // self-identifiant du format d'origine
        [DispId(0x60020000)]
        int id { get; set; }

        // Nom du format d'origine
        [DispId(0x60020002)]
        string? name { get; set; }

        // Description du format
        [DispId(0x60020004)]
        string? desc { get; set; }

        // Licence du format.
        [DispId(0x60020006)]
        int licence { get; set; }
    }
}
