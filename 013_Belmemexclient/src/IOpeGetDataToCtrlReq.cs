/*
 * Groups a DateTime, a type string and a file path as read-write IDispatch properties, forming a
 * request shape for late-bound COM callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("A7408951-BC71-4748-B126-B9B1CF17DEBA"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOpeGetDataToCtrlReq
	{
		[DispId(1610743808)]
		DateTime datelastrun { set; get; }

		[DispId(1610743810)]
		string type { set; get; }

		[DispId(1610743812)]
		string filepath { set; get; }
    }
}
