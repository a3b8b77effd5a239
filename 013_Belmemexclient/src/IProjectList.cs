/*
 * Describes one project: code and name strings, int licence, nbrwork and productid values,
 * ApifmtFamily and ApifmtFormat enums, and two untyped objects, types and works, that carry nested
 * rows.
 */
using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
    [ComVisible(true), Guid("A068F262-6740-4187-A680-4AB6A112940D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProjectList
	{
		[DispId(1610743808)]
		string code { set; get; }

		[DispId(1610743810)]
		string name { set; get; }
                
        [DispId(1610743812)]
        Object types { set; get; }  // $PRJWRKLSTRSP$

        [DispId(1610743814)]
        int licence { set; get; }

        /// <summary>
        /// ApifmtFamily and ApifmtFormat come from Belmemex.client.Public, which is why that
        /// namespace is imported.
        /// </summary>
        [DispId(1610743816)]
        ApifmtFamily family { set; get; }

        [DispId(1610743818)]
        ApifmtFormat format { set; get; }

        [DispId(1610743820)]
        int nbrwork { set; get; }

 		[DispId(1610743822)]
		int productid { set; get; }

        /// <summary>
        /// Typed object so the nested row array crosses COM as one VARIANT; nbrwork is a separate
        /// int alongside it.
        /// </summary>
        [DispId(1610743824)]
        Object works { set; get; }   // Array of $PRJWRKLSTROW$
    }
}
