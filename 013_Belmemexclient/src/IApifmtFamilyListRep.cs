/*
 * Declares the IDispatch contract through which COM clients read a family-list reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[Guid("B4EA9526-59E9-42C8-B99E-6B1C1F3915BF")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtFamilyListRep
	{
		/// <summary>
		/// Typed as object; the comment beside it names the array type COM clients receive.
		/// </summary>
		[DispId(1610743808)]
		object  families { get; set; } // COM-Visible type is : Belmemex.client.Public.ApifmtFamily[]
	}
}
