/*
 * Declares the IDispatch contract for configuration-file settings that COM clients set and read.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
	{
	[Guid("E471041C-888A-4107-A0BF-6BEE2ADFEAF5")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface IConfigFileReq
		{
		/// <summary>
		/// Every setting is a string, including those that look numeric, so this interface does no
		/// conversion.
		/// </summary>
		[DispId(1610743808)]
		string securitylevel { get; set; }

		/// <summary>
		/// Service hosts come in http and https pairs for each of three servers, declared side by
		/// side.
		/// </summary>
		[DispId(1610743810)]
		string http_servicehost_SCASServer { get; set; }

		[DispId(1610743812)]
		string https_servicehost_SCASServer { get; set; }

		[DispId(1610743814)]
		string http_servicehost_SCDTSServer { get; set; }

		[DispId(1610743816)]
		string https_servicehost_SCDTSServer { get; set; }

		[DispId(1610743818)]
		string http_servicehost_SCPSServer { get; set; }

		[DispId(1610743820)]
		string https_servicehost_SCPSServer { get; set; }

		[DispId(1610743822)]
		string autogeneratecertificate { get; set; }

		[DispId(1610743824)]
		string serialnumber { get; set; }

		/// <summary>
		/// The timeout and base-try values are strings too; this contract fixes neither their units
		/// nor their range.
		/// </summary>
		[DispId(1610743826)]
		string apifmtresponsetimeout { get; set; }

		[DispId(1610743828)]
		string apifmtbasetimetry { get; set; }

		[DispId(1610743830)]
		string apifmtpdfviewer { get; set; }

		/// <summary>
		/// DispIds run from the first property to here in steps of two, so each of the thirteen
		/// settings has its own id.
		/// </summary>
		[DispId(1610743832)]
		string apifmtprinter { get; set; }
		}
}
