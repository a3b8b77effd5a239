/*
 * Gathers login input for late-bound COM callers: a LoginMode selector plus six strings. These
 * cover workgroup, user and password, base64 certificate and raw challenge data, and a hex signed
 * challenge.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("857A6E91-7167-4AD3-9A3C-994623A54F8F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ILoginReq
	{
		[DispId(1610743808)]
		LoginMode mode { set; get; }

		[DispId(1610743810)]
		string workgroup { set; get; }

		[DispId(1610743812)]
		string user { set; get; }

		[DispId(1610743814)]
		string password { set; get; }

		[DispId(1610743816)]
		string certificatebase64 { set; get; }

		[DispId(1610743818)]
		string challengerawbase64 { set; get; }

		[DispId(1610743820)]
		string challengesignedhex { set; get; }
    }
}
