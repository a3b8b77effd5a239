/*
 * Names cursor-location codes. adUseServer and adUseClient take 2 and 3 by counting up from
 * adUseNone = 1, and adUseClientBatch repeats 3, so it equals adUseClient.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("0000052F-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("b691e011-1797-432e-907a-4d8c69339129", "ADODB.CursorLocationEnum")]
    public enum CursorLocationEnum
    {
        adUseNone = 1,
        adUseServer,
        adUseClient,
        adUseClientBatch = 3
    }
}
