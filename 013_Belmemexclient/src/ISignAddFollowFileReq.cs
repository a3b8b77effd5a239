/*
 * Names a file by id and sets a history flag; these two read-write values form the whole request.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("E2EECBD5-4A40-4E36-89D5-6E1D86C750CB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISignAddFollowFileReq
	{
		[DispId(1610743808)]
		string id { set; get; }

		[DispId(1610743810)]
		bool history { set; get; }
    }
}
