/*
 * Carries four read-write strings: a file, a workflow id, and two values named oriext and refext.
 * They are exposed through IDispatch with dispatch IDs rising by two from 1610743808.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("B4D4A7BE-D0FE-46E4-9FBA-982320A8C81B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPayManageFileAddFileReq
	{
		[DispId(1610743808)]
		string file { set; get; }

		[DispId(1610743810)]
		string idworkflow { set; get; }

		[DispId(1610743812)]
		string oriext { set; get; }

		[DispId(1610743814)]
		string refext { set; get; }
    }
}
