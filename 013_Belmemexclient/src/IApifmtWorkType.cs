/*
 * Declares the IDispatch contract for a work type: a numeric code plus its description.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	/// <summary>
	/// Has the same DispId layout as IApifmtProjectType; only the GUID keeps the two apart.
	/// </summary>
	[Guid("8ADCADD9-C93E-4510-84F6-6908EF53CC2B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IApifmtWorkType
	{
		[DispId(1610743808)]
		int code { get; set; }
		[DispId(1610743810)]
		string desc { get; set; }
	}
}
