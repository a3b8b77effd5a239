using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	/// <summary>
	/// The GUID and DispIds are the COM contract; changing them breaks clients built against them.
	/// </summary>
	[Guid("A14D80D1-22A5-4FF8-AF91-EB7D9241676E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtFamily
	{
		/// <summary>
		/// An integer that unambigously identifies this family within FORMAT_FAMILY table;
		/// </summary>
		[DispId(1610743808)]
		int id { get; set; }
		/// <summary>
		/// A user-friendly name.
		/// </summary>
		[DispId(1610743810)]
		string name { get; set; }

		/// <summary>
		/// A description of the content of the family.
		/// </summary>
		[DispId(1610743812)]
		string desc { get; set; }

		/// <summary>
		/// The family type.
		/// </summary>
		[DispId(1610743814)]
		FamilyType type { get; set; }
	}
}
