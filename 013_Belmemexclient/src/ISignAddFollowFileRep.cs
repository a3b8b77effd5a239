/*
 * Reports on a file with an rid string, two bool flags named refusals and rejects, and a state
 * string, all read-write IDispatch properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("49A26ED7-3B5C-415C-B8BB-7A3CF9CA10BA"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISignAddFollowFileRep
	{
        [DispId(1610743808)]
		string rid { set; get; }

		[DispId(1610743810)]
		bool refusals { set; get; }

		[DispId(1610743812)]
		bool rejects { set; get; }

		[DispId(1610743814)]
		string state { set; get; }
    }
}
