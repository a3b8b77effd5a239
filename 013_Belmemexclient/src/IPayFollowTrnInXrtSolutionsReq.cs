/*
 * Extends the reply's idjob and transactions pair with an origin string at the next dispatch ID.
 * Because transactions is typed object, it crosses COM as a VARIANT holding any value.
 */
using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
    [ComVisible(true), Guid("F337C54F-547F-4DEF-9974-5FA5E650F0DD"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPayFollowTrnInXrtSolutionsReq
	{
		[DispId(1610743808)]
		string idjob { set; get; }

		[DispId(1610743810)]
		object transactions { set; get; }

		[DispId(1610743812)]
		string origin { set; get; }
    }
}
