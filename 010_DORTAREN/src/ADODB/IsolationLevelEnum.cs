/*
 * Names transaction isolation levels. Three pairs share a value (256, 4096 and 1048576), so a
 * switch cannot use both names of a pair as case labels. From 16 upward, each distinct value is
 * sixteen times the last.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("00000523-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("b691e011-1797-432e-907a-4d8c69339129", "ADODB.IsolationLevelEnum")]
    public enum IsolationLevelEnum
    {
        adXactUnspecified = -1,
        adXactChaos = 16,
        adXactReadUncommitted = 256,
        adXactBrowse = 256,
        adXactCursorStability = 4096,
        adXactReadCommitted = 4096,
        adXactRepeatableRead = 65536,
        adXactSerializable = 1048576,
        adXactIsolated = 1048576
    }
}
