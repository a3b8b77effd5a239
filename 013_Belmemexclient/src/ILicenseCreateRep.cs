using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("004C19E5-D9DA-4D1D-83D7-A8D8C75A34EB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ILicenseCreateRep
    {
        [DispId(1610743808)]
        string enddate
        {
            get; set;
        }

    }
}
