using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    // Interface de type Prevision
    [Guid("8ED1FFC2-9C60-455E-9757-775674752ECD"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPrevision
    {
        // Code de la prévision
        [DispId(0x60020000)]
        string? code { get; set; }

        // Description de la prévision
        [DispId(0x60020002)]
        string? description { get; set; }
    }

    // Enregistrement de type Prevision
    public class Prevision : IPrevision
    {
        /// <summary>
        /// These members implement IPrevision and are exposed to scripts under its DispIds.
        /// </summary>
        public string? code { get; set; }
        /// <summary>
        /// Used as the element type of both the flows and budgets lists.
        /// </summary>
        public string? description { get; set; }
    }
}
