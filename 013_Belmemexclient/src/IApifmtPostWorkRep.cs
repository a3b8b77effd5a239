using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	/// <summary>
	/// COM contract GUID; keep it fixed.
	/// </summary>
	[Guid("3171CE68-3525-4BA7-A627-737DED5B0C6E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtPostWorkRep
	{
		/// <summary>
		/// The request identification for the transmission of the file.
		/// </summary>
		[DispId(1610743808)]
		string idreq { get; set; }
	}
}
