using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    // Interface de type Currency
    [Guid("465CAA81-925F-46BA-A216-B06187FB8E81"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface ICurrency
    {
        // Code de la devise par exemple EUR
        [DispId(0x60020000)]
        string? code { get; set; }

        // Description de la l'unité devise (par exemple euro)
        [DispId(0x60020002)]
        string? desc { get; set; }

        // Nombre de chiffres après la virgule
        [DispId(0x60020004)]
        short nbdec { get; set; }
    }

    // Enregistrement de type Currency
    public class Currency : ICurrency
    {
        /// <summary>
        /// These members implement ICurrency. Scripts reach them through the interface's DispIds,
        /// so names and types must stay in step with ICurrency.
        /// </summary>
        public string? code { get; set; }
        public string? desc { get; set; }
        /// <summary>
        /// Number of decimal digits for amounts in this currency, for example 2 for EUR.
        /// </summary>
        public short nbdec { get; set; }
    }
}
