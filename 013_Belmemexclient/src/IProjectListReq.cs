/*
 * Pairs a product string with a bGetWorkList flag as read-write properties for late-bound COM
 * callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("58FDF03E-BD71-4A7A-A1DE-119D6BB67EBB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProjectListReq
	{
		[DispId(1610743808)]
		string product { set; get; }

		[DispId(1610743810)]
		bool bGetWorkList { set; get; }
    }
}
