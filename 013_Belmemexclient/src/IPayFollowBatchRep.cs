/*
 * Returns a job id, a file path and a message as read-write strings. Its idjob uses the same
 * dispatch ID as in IPayFollowBatchReq.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("7F95A4BC-DD15-49AC-B0D1-E6DA6A946CFB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPayFollowBatchRep
	{
		[DispId(1610743808)]
		string idjob { set; get; }

		[DispId(1610743810)]
		string filepath { set; get; }

		[DispId(1610743812)]
		string message { set; get; }
    }
}
