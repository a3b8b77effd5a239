/*
 * Declares the IDispatch contract for a work-data reply exposing one WorkList.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[Guid("EEB786CF-29A5-4188-827C-BC734E1BAB8A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtWorkDataRep
	{
		/// <summary>
		/// Unlike the list replies, this property is typed directly rather than as object.
		/// </summary>
		[DispId(1610743808)]
        Public.WorkList work { get; set; }
	}
}
