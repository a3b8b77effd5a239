/*
 * Pairs a job id with an untyped transactions object, matching the first two members of
 * IPayFollowTrnInXrtSolutionsReq in name, type and dispatch ID.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("A07490AB-BC7F-4D5D-801B-48D2DDE1342E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPayFollowTrnInXrtSolutionsRep
	{	
		[DispId(1610743808)]
		string idjob { set; get; }

		[DispId(1610743810)]
		object transactions { set; get; }
    }
}
