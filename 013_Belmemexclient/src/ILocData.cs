/*
 * Holds five read-write string properties named by language code, fr, es, en, pt and it, each
 * exposed through IDispatch with dispatch IDs rising by two from 1610743808.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
	[ComVisible(true), Guid("0AD073A7-3280-4BCF-814E-C67347B446A7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ILocData
	{
		[DispId(1610743808)]
		string fr { set; get; }

		[DispId(1610743810)]
		string es { set; get; }

		[DispId(1610743812)]
		string en { set; get; }
        
        [DispId(1610743814)]
        string pt { set; get; }

        [DispId(1610743816)]
        string it { set; get; }
    }
}
