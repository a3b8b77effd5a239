/*
 * Exposes a site record to COM clients through IDispatch only, as five read-write properties;
 * callers reach each one by its DispId, so the ids must stay unique and unchanged.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("AF1E17A1-FD69-4277-80F9-665328896A41")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ISite
    {
        [DispId(1610743808)]
        string name
        {
          get; set;
        }
        [DispId(1610743810)]
        string description
        {
            get; set;
        }
        [DispId(1610743812)]
        int type
        {
            get; set;
        }
        [DispId(1610743814)]
        bool active
        {
            get; set;
        }
        [DispId(1610743816)]
        string lastactionuser
        {
            get; set;
        }

    }
}
