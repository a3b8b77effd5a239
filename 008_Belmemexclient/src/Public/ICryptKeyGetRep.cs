using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    // Interface de type CryptKeyGetRep
    [Guid("9E60F81A-1E32-4E46-A9D8-A87A93AE5EE5"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface ICryptKeyGetRep
    {
        // clé de chiffrement du schéma 'fcs'
        [DispId(0x60020000)]
        string? cryptkey { get; set; }
    }

    /// <summary>
    /// Public counterpart of Internal.CryptKeyGetRep. It carries the encryption key of the 'fcs'
    /// schema.
    /// </summary>
    public class CryptKeyGetRep : ICryptKeyGetRep
    {
        /// <summary>
        /// The key as the server returned it.
        /// </summary>
        public string? cryptkey { get; set; }
    }
}
