/*
 * Carries only old and new password strings. Here they sit at dispatch IDs 1610743808 and
 * 1610743810, not at the IDs IPasswordReq gives them.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("1ED8819F-D0D7-492C-B68A-B2019B636AB5"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPasswordReqByAction
	{
		[DispId(1610743808)]
		string old_password{ set; get; }

		[DispId(1610743810)]
		string new_password{ set; get; }
    }
}
