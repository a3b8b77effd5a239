/*
 * Identifies a job by idjob and gives its origin. Its idjob uses the same dispatch ID as in
 * IPayFollowBatchRep, so late-bound code reads both alike.
 */
using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
    [ComVisible(true), Guid("08AACEEE-6AF1-466D-91F4-9B467F635304"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPayFollowBatchReq
	{
		[DispId(1610743808)]
		string idjob { set; get; }

		[DispId(1610743810)]
		string origin { set; get; }
    }
}
