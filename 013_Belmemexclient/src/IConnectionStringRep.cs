/*
 * Declares the IDispatch contract through which COM clients read a connection-string reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	/// <summary>
	/// COM clients bind to this interface by its GUID.
	/// </summary>
	[Guid("AFF88DCF-D270-40EC-99A9-CA30E9C7D3F8")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IConnectionStringRep
	{
		/// <summary>
		/// The connectionstring.
		/// </summary>
		[DispId(1610743808)]
		string connectionstring { get; set; }
	}
}
