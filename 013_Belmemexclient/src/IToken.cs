/*
 * Carries three string values as a token object for late-bound COM clients; each is an independent
 * read-write property with no validation or coupling between them.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("0F18F752-345E-470E-A7AB-985164DE593D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IToken
    {
        [DispId(1610743808)]
        string SageAuth
        {
            get; set;
        }
        [DispId(1610743810)]
        string SageUsr
        {
            get; set;
        }
        [DispId(1610743812)]
        string SageWkGrp
        {
            get; set;
        }

    }
}
