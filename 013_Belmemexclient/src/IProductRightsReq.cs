/*
 * Asks about product rights using a ProductRightsLevel value, a code string and a ProductRights
 * value, exposed as three read-write IDispatch properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("984B1CE6-EB65-471C-9A66-E01C92ED22F9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProductRightsReq
	{
		[DispId(1610743808)]
		ProductRightsLevel level { set; get; }

		[DispId(1610743810)]
		string code { set; get; }

		[DispId(1610743812)]
		ProductRights productrightsid { set; get; }
    }
}
