/*
 * Declares the IDispatch contract for a project type: a numeric code plus its description.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	/// <summary>
	/// Has the same DispId layout as IApifmtWorkType; only the GUID keeps the two apart.
	/// </summary>
	[Guid("9AF2921D-AB68-4FD8-AB0F-B6854F992465")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtProjectType
	{
		[DispId(1610743808)]
		int code { get; set; }
		[DispId(1610743810)]
		string desc { get; set; }
	}
}
