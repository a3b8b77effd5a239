/*
 * Holds workgroup, user, old password and new password strings. IPasswordReqByAction carries only
 * the two passwords, while this interface also names the workgroup and user.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("3865BFC1-5EFC-4327-B80F-FEBE62C6BE83"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPasswordReq
	{
		[DispId(1610743808)]
		string workgroup { set; get; }

		[DispId(1610743810)]
		string user { set; get; }

		[DispId(1610743812)]
		string old_password { set; get; }

		[DispId(1610743814)]
		string new_password { set; get; }
    }
}
