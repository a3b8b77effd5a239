/*
 * Declares the IDispatch contract for a synchronous work reply holding a file and a trace string.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[Guid("ACB94C03-FC62-4EB1-9350-264AD2D2DAA4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtPostWorkSyncRep
	{
		[DispId(1610743808)]
		string file { get; set; }
		/// <summary>
		/// DispIds step by two per property, in declaration order.
		/// </summary>
		[DispId(1610743810)]
		string trace { get; set; }
	}
}
