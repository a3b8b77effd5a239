/*
 * Exposes a reply with two read-write string properties, codetrn and issuingagentbic, to
 * late-bound COM clients; nothing here checks their format.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("35CD9E52-7763-4B8A-8EE8-5145D3505FB0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ISxaCodetrnIssuingagentbicRep
    {
        [DispId(1610743808)]
        string codetrn
        {
            get; set;
        }
        [DispId(1610743810)]
        string issuingagentbic
        {
            get; set;
        }

    }
}
