/*
 * Exposes a request shape to COM callers: a product typed ApifmtProductID, project, work and
 * parameters strings, and a concatdata flag.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("EBF51822-6AC8-4AF8-8285-E246C8646DBF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkExecReq
    {
        [DispId(1610743808)]
        ApifmtProductID product
        {
            get; set;
        }
        [DispId(1610743810)]
        string project
        {
            get; set;
        }
        [DispId(1610743812)]
        string work
        {
            get; set;
        }
        /// <summary>
        /// parameters is one string, so any structure inside it is left to whoever reads it.
        /// </summary>
        [DispId(1610743814)]
        string parameters
        {
            get; set;
        }
        [DispId(1610743816)]
        bool concatdata
        {
            get; set;
        }

    }
}
