/*
 * Describes one product entry with an int id, a code, a name and an int nbrproject count, all
 * exposed as read-write IDispatch properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("E89AADCA-2A10-4107-944E-5BE446E92FE2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProductList
	{
		[DispId(1610743808)]
		int id { set; get; }

		[DispId(1610743810)]
		string code { set; get; }

		[DispId(1610743812)]
		string name { set; get; }

		[DispId(1610743814)]
		int nbrproject { set; get; }
    }
}
