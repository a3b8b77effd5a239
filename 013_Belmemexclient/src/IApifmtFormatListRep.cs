/*
 * Declares the IDispatch contract through which COM clients read a format-list reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[Guid("7545AFAE-3E41-4345-867E-8BC6D634A95B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtFormatListRep
	{
		/// <summary>
		/// Typed as object; the comment beside it names the array type COM clients receive.
		/// </summary>
		[DispId(1610743808)]
		object formats { get; set; } // COM-Visible type is : Belmemex.client.Public.ApifmtFormat[]
	}
}
