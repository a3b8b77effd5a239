using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("090FE6FD-F49E-4D90-B1E5-F8D979B11C06")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPwdInfosRep
    {
        [DispId(1610743808)]
        object pwd
        {
            get; set;
        }

    }
}
