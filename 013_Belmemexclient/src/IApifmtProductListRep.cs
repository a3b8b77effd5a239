/*
 * Declares the IDispatch contract through which COM clients read a product-list reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[Guid("7D5BB246-321C-4630-BD69-2D9695AE0846")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtProductListRep
	{
		/// <summary>
		/// Typed as object; the comment beside it names the array type COM clients receive.
		/// </summary>
		[DispId(1610743808)]
		object products { get; set; } // COM-Visible type is : Belmemex.client.Public.ProductList[]
	}
}
