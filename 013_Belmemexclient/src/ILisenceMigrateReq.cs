/*
 * Describes a license migration request to late-bound COM callers as three read-write properties:
 * a LicenseProductID value from Belmemex.client.Public, a customer name and a short serial number.
 */
using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
	[ComVisible(true), Guid("CDF1F8D9-B308-4106-BB57-F0D311C20922"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ILisenceMigrateReq
	{
		[DispId(1610743808)]
		LicenseProductID product { set; get; }

		[DispId(1610743810)]
		string customername { set; get; }

        [DispId(1610743812)]
        string shortserialnumber { set; get; }
    }
}
