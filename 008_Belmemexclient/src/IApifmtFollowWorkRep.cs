using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    // Interface de type ApifmtFollowWorkRep
    [Guid("26DDCC3F-6856-4D8A-8654-EE1E8B2987E3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IApifmtFollowWorkRep
    {
        // Fichier généré
        [DispId(0x60020000)]
        string? file { get; set; }

        // Etat
        [DispId(0x60020002)]
        int status { get; set; }

        // Information supplémentaire
        [DispId(0x60020004)]
        string? message { get; set; }

        // trace.
        [DispId(0x60020006)]
        string? trace { get; set; }
    }
}
