/*
 * Pairs a code with a description as two read-write strings, exposed through IDispatch for
 * late-bound COM callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("793EA4D6-9CD5-4CA7-ADE8-5431DDB2D346"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPrevision
	{
		[DispId(1610743808)]
		string code { set; get; }

		[DispId(1610743810)]
		string description { set; get; }
    }
}
