/*
 * Exposes four read-write string properties to late-bound COM callers as a request shape; every
 * value stays a string, so no field gets a type or length check at this interface.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("5CF28ADD-202B-43F3-B10B-9CFCC9F2BAC1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ISxaCodetrnIssuingagentbicReq
    {
        [DispId(1610743808)]
        string payidjob
        {
            get; set;
        }
        [DispId(1610743810)]
        string bicbank
        {
            get; set;
        }
        [DispId(1610743812)]
        string profilpay
        {
            get; set;
        }
        [DispId(1610743814)]
        string payidfile
        {
            get; set;
        }

    }
}
