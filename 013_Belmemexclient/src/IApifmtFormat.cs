using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	/// <summary>
	/// COM contract GUID; keep it fixed.
	/// </summary>
	[Guid("253C437F-E619-4CC9-80A0-59D9A3CD7E75")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtFormat
	{

		/// <summary>
		/// An integer that unambigously identifies this format within FORMAT_DEF table;
		/// </summary>
		[DispId(1610743808)]
		int id { get; set; }
		
		/// <summary>
		/// A user-friendly name.
		/// </summary>
		[DispId(1610743810)]
		string name { get; set; }
		
		/// <summary>
		/// A description of the content of the format.
		/// </summary>
		[DispId(1610743812)]
		string  desc { get; set; }
		
		/// <summary>
		/// Licence number linked to the format.
		/// </summary>
		[DispId(1610743814)]
		int licence { get; set; }

	}
}
