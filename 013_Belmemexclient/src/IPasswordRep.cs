/*
 * Repeats the first three members of ILoginRep with the same names and dispatch IDs, so late-bound
 * code can read both replies alike.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("ECB4FDF9-0062-4CAC-AD6C-3644720C5F98"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPasswordRep
	{
		[DispId(1610743808)]
		string authorization { set; get; }

		[DispId(1610743810)]
		string description { set; get; }

		[DispId(1610743812)]
		string twofactorauth { set; get; }
    }
}
