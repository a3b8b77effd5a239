/*
 * Returns flows and budgets as untyped objects. Each is documented as an array of rows and typed
 * object, so the whole array crosses COM as a single VARIANT.
 */
using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
	[ComVisible(true), Guid("6AE2B975-54D1-4A39-BAC1-BD60F03A31B9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPrevisionFlowBudgetRep
	{
		[DispId(1610743808)]
		object flows { set; get; }           // $OPEGETDATAROW_ARY$ Array of $OPEGETDATAROW$
		
		[DispId(1610743810)]
		object budgets { set; get; }	     // $OPEGETDATAROW_ARY$ Array of $OPEGETDATAROW$
    }
}
