/*
 * Pairs a product string with a name, both read-write. IProductList, by contrast, identifies
 * entries by an int id.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("6ACDC0A8-3C45-4963-90D8-052DF106DA31"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProduct
	{
		[DispId(1610743808)]
		string product { set; get; }

		[DispId(1610743810)]
		string name { set; get; }
    }
}
