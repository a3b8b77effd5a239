/*
 * Returns a secretcode string and a secretqrcode string as two read-write IDispatch properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("3DE1411F-00AD-4E3C-A1DA-4EBFED0563BF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISecretCodeRep
	{
		[DispId(1610743808)]
		string secretcode { set; get; }

		[DispId(1610743810)]
		string secretqrcode { set; get; }
    }
}
