/*
 * Describes a profile with a name, a description, an int type, an active flag and a last-action
 * user, exposed as five read-write IDispatch properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("C97F2563-11F6-48DA-9656-3A34CF5948F4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProfile
	{
		[DispId(1610743808)]
		string name { set; get; }

		[DispId(1610743810)]
		string description { set; get; }

		[DispId(1610743812)]
		int type { set; get; }

		[DispId(1610743814)]
		bool active { set; get; }

		[DispId(1610743816)]
		string lastactionuser { set; get; }
    }
}
