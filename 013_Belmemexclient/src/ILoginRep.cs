/*
 * Carries a login reply to late-bound COM callers as five read-write strings. Its first three
 * members match IPasswordRep in name, order and dispatch ID, so both can be read alike.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("FDB480DE-DE1E-4DCD-8446-96BFD4D3BB82"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ILoginRep
	{
		[DispId(1610743808)]
		string authorization { set; get; }

		[DispId(1610743810)]
		string description { set; get; }

		[DispId(1610743812)]
		string twofactorauth { set; get; }

		[DispId(1610743814)]
		string fcsuser { set; get; }

		[DispId(1610743816)]
		string idpurl { set; get; }
    }
}
