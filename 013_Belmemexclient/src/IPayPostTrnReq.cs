/*
 * Describes a transaction posting request as five read-write strings: file path, origin, nbroftrn,
 * mode and enrichment.
 */
using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
    [ComVisible(true), Guid("3C72E0EE-FDA5-41CF-960D-E318848CCB63"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPayPostTrnReq
	{
		[DispId(1610743808)]
		string filepath { set; get; }

		[DispId(1610743810)]
		string origin { set; get; }

		/// <summary>
		/// PayPostTrn in IBelmeMexClient documents a reply only when this holds "SINGLE", so it is
		/// a string selector rather than a numeric count.
		/// </summary>
		[DispId(1610743812)]
		string nbroftrn { set; get; }

		[DispId(1610743814)]
		string mode { set; get; }

		[DispId(1610743816)]
		string enrichment { set; get; }
    }
}
